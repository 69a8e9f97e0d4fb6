/*
 * The JSON replies of the image host's API, as Imgur.cs reads them: an upload gives the new
 * image's id, delete hash and type under data; a delete gives a success flag.
 */
namespace Velrorel.Alt1
{
    public class ImgurResponseImage
    {
        public ImgurImage data;
        public bool success;
        public int status;

        public class ImgurImage
        {
            public string id;
            public string deletehash;
            public string type;
            public string link;
            public int width;
            public int height;
        }
    }

    public class ImgurDeleteResponse
    {
        public bool success;
        public int status;
    }
}
