/*
 * Fetches the news feed (messageUrl?json, newest first) at most once per messageDownloadInterval
 * unless forced. The messages land in Config.current.newsMessages, which the quick menu and the
 * news window read, keeping the read and hidden marks of messages seen before, and are copied as
 * Alt1Message objects into messages for the message window.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velrorel.Alt1
{
    public enum Alt1MessageType
    {
        message,
        update,
        app
    }

    public class NewsMessageImport : Alt1MessageImport
    {
        public int id;
    }

    public class NewsMessage
    {
        public NewsMessageImport raw;
        public bool read;
        public bool hidden;
    }

    public static class MessageCentre
    {
        public static List<Alt1Message> messages = new List<Alt1Message>();

        /// <summary>
        /// Returns how many messages were new; 0 when the check was skipped or failed.
        /// </summary>
        public static async Task<int> DownloadMessages(bool force)
        {
            if (!force && Lib.TimeJs() - Config.current.MessageLastCheck < Constants.messageDownloadInterval)
            {
                return 0;
            }
            List<NewsMessageImport> feed;
            try
            {
                feed = JsonConvert.DeserializeObject<List<NewsMessageImport>>(await Lib.DownloadStringAsync(Constants.messageUrl + "?json"));
            }
            catch (Exception e)
            {
                Output.Log("failed to download messages: " + e.Message);
                return 0;
            }
            Config.current.MessageLastCheck = Lib.TimeJs();

            int added = 0;
            var list = new List<NewsMessage>();
            foreach (var raw in feed)
            {
                var mes = Config.current.newsMessages.Find(q => q.raw.id == raw.id);
                if (mes == null)
                {
                    mes = new NewsMessage();
                    added++;
                }
                mes.raw = raw;
                list.Add(mes);
            }
            Config.current.newsMessages.Clear();
            Config.current.newsMessages.AddRange(list);
            messages = list.Select(q => new Alt1Message { title = q.raw.title, text = q.raw.text, url = q.raw.url, discussUrl = q.raw.discussUrl, sendTime = q.raw.time, receiveTime = Lib.TimeJs(), read = q.read, type = q.raw.type }).ToList();
            Config.current.Invalidate();
            return added;
        }
    }
}
