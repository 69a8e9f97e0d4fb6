using System;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Net;
using Newtonsoft.Json;
using System.IO;

namespace Velrorel.Alt1
{
    class Imgur
    {
        public static string clientId = "YOUR_IMGUR_CLIENT_ID";
        public static string uploadAddress = "https://api.imgur.com/3/upload.json";
        public static string viewUrl = "https://i.imgur.com/{imgid}.{imageformat}";
        public static string thumbUrl = "https://i.imgur.com/{imgid}m.{imageformat}";
        public static string editUrl = "http://imgur.com/edit?deletehash={deletehash}";
        public static string deleteUrl = "https://api.imgur.com/3/image/{deletehash}";

        public static async Task<ImgurResponseImage> UploadImage(string base64)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("image", base64);

            using (WebClient client = new WebClient())
            {
                client.Headers.Add("Authorization", "Client-ID " + Imgur.clientId);

                client.UploadProgressChanged += (s, e) =>
                {
                    IconManager.loadProgress = e.ProgressPercentage / 50.0f;
                    Output.Log(e.ProgressPercentage);
                    IconManager.SetIcon();
                };

                var response = await client.UploadValuesTaskAsync(Imgur.uploadAddress, values);
                var image = JsonConvert.DeserializeObject<ImgurResponseImage>(Encoding.UTF8.GetString(response));
                Output.Log("Imgur image uploaded: " + image.data.id);
                return image;
            }
        }

        public static async Task<bool> DeleteImage(string deletehash)
        {
            string url = Imgur.deleteUrl.Replace("{deletehash}", deletehash);

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "DELETE";
                request.Headers.Add("Authorization: Client-ID " + Imgur.clientId);

                string textResponse;
                using (WebResponse response = await request.GetResponseAsync())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                    textResponse = reader.ReadToEnd();

                var jsonResponse = JsonConvert.DeserializeObject<ImgurDeleteResponse>(textResponse).success;
                return jsonResponse;
            }
            catch (Exception e)
            {
                Output.Log("Error while sending imgur delete request: " + e.Message);
                return false;
            }
        }
    }
}
