/*
 * Uploads base64 images to Imgur and deletes them again by their delete hash. Both calls send the
 * client ID in a Client-ID Authorization header. Upload progress drives the shared IconManager
 * icon.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Velrorel.Alt1
{
    class Imgur
    {
        public static string clientId = "YOUR_IMGUR_CLIENT_ID";

        public static string uploadAddress = (Constants.imageHost ?? "https://api.imgur.com") + "/3/upload.json";
        public static string viewUrl = (Constants.imageHost ?? "https://i.imgur.com") + "/{imgid}.{imageformat}";
        /// <summary>
        /// Inserts the literal "m" right after the id, so the thumbnail address differs from
        /// viewUrl.
        /// </summary>
        public static string thumbUrl = (Constants.imageHost ?? "https://i.imgur.com") + "/{imgid}m.{imageformat}";
        public static string editUrl = (Constants.imageHost ?? "http://imgur.com") + "/edit?deletehash={deletehash}";
        public static string deleteUrl = (Constants.imageHost ?? "https://api.imgur.com") + "/3/image/{deletehash}";

        /// <summary>
        /// The upload sends a form field named "image"; an error status makes UploadValuesTaskAsync
        /// throw a WebException, which reaches the caller because nothing here catches it.
        /// </summary>
        public static async Task<ImgurResponseImage> UploadImage(string base64)
        {
            var data = new NameValueCollection();
            data.Add("image", base64);
            using (var w = new WebClient())
            {
                w.Headers.Add("Authorization", "Client-ID " + clientId);

                w.UploadProgressChanged += (s, e) =>
                {
                    // Divides by 50, so 25 percent gives 0.5 and 50 percent gives 1.0, before the
                    // icon is redrawn.
                    IconManager.loadProgress = e.ProgressPercentage / 50f;
                    Output.Log(e.ProgressPercentage);
                    IconManager.SetIcon();
                };

                var response = await w.UploadValuesTaskAsync(uploadAddress, data);
                var jsonResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ImgurResponseImage>(System.Text.Encoding.UTF8.GetString(response));
                Output.Log("Imgur image uploaded: " + jsonResponse.data.id);
                return jsonResponse;
            }

        }

        /// <summary>
        /// Any failure, including a non-success status thrown by GetResponseAsync, is logged and
        /// returns false instead of throwing.
        /// </summary>
        public static async Task<bool> DeleteImage(string deletehash)
        {

            string url = deleteUrl.Replace("{deletehash}", deletehash);

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "DELETE";

                // This overload takes one "Name: value" string and splits it at the colon.
                request.Headers.Add("Authorization: Client-ID " + clientId);

                String responseStr;
                using (var response = await request.GetResponseAsync())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            responseStr = reader.ReadToEnd();
                        }
                    }
                }


                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<ImgurDeleteResponse>(responseStr);
                // Returns the success flag from Imgur's JSON reply.
                return res.success;
            }
            catch (System.Exception ex)
            {
                Output.Log("Error while sending imgur delete request: " + ex.Message);
                return false;
            }

        }



    }
}
