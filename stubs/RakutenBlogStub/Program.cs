// Stand-in for the Rakuten blog server (plaza.rakuten.co.jp) and its image hosts, which these machines
// cannot reach. It serves, from a data folder, the pages that BlogBackupForm reads:
//   DATA/USER/NNNNNNNNNNNN.txt  one entry, named by its number (YYYYMMDD and a 4-digit sequence):
//     title, category (an empty line for none), last-updated text, then the body lines;
//     each comment follows a line "---": author, the author's blog URL (or an empty line), date text, text lines.
//   Any other file under DATA is served at its path, whatever host the URL names (images).
// Usage: mono RakutenBlogStub.exe PORT DATA   (listens on 127.0.0.1 only; the program reaches it through http_proxy)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace RakutenBlogStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    while (reader.ReadLine() is string header && header.Length > 0)
                    {
                    }
                    string target = request.Length > 1 ? request[1] : "/";
                    byte[] body = Answer(args[1], Uri.UnescapeDataString(new Uri(new Uri("http://plaza.rakuten.co.jp"), target).AbsolutePath));
                    byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
                        "\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    if (body != null)
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
        }

        static byte[] Answer(string data, string path)
        {
            Match m = Regex.Match(path, "^/([^/]+)/(backnumber/(\\d{6})?|diary/(\\d{12})/)$");
            if (!m.Success)
            {
                string file = Path.Combine(data, path.TrimStart('/'));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            string user = m.Groups[1].Value, folder = Path.Combine(data, user);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>\n");
            if (m.Groups[3].Success)
            {
                string[] files = Directory.GetFiles(folder, m.Groups[3].Value + "??????.txt");
                Array.Sort(files);
                Array.Reverse(files);
                html.Append("<ul class=\"loList\">\n");
                foreach (string file in files)
                {
                    html.Append("<li><a href=\"//plaza.rakuten.co.jp/" + user + "/diary/" + Path.GetFileNameWithoutExtension(file) + "/\">" +
                        File.ReadAllLines(file)[0] + "</a></li>\n");
                }
                html.Append("</ul>\n");
            }
            else if (m.Groups[4].Success)
            {
                string file = Path.Combine(folder, m.Groups[4].Value + ".txt");
                if (!File.Exists(file))
                {
                    return null;
                }
                string[] parts = Regex.Split(File.ReadAllText(file).Replace("\r\n", "\n").TrimEnd('\n'), "\n---\n");
                string[] entry = parts[0].Split(new char[] { '\n' }, 4);
                html.Append("<!-- rakuten_ad_target_begin -->\n<h2 style=\"display:inline;\">\n" + entry[0] + "\n</h2>\n");
                if (entry[1].Length > 0)
                {
                    html.Append("<div class=\"ddate\"> カテゴリ：<a href=\"//plaza.rakuten.co.jp/" + user + "/diary/ctgy/\">" + entry[1] + "</a></div>\n");
                }
                html.Append("<div class=\"dtext break-word\">\n" + (entry.Length > 3 ? entry[3] : "") + "\n</div>\n");
                html.Append("<div>最終更新日&nbsp;\n" + entry[2] + "\n</div>\n");
                if (parts.Length > 1)
                {
                    html.Append("<a name=\"comment\"></a>\n");
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] comment = parts[i].Split(new char[] { '\n' }, 4);
                    string author = comment[1].Length > 0 ? "<a href=\"" + comment[1] + "\">" + comment[0] + "</a>" : comment[0];
                    html.Append("<a name=\"c" + i + "\"></a>\n<table><tr><td>" + i + "</td><td align=\"right\">" + author + "</td></tr></table>\n");
                    html.Append("<div class=\"lo\">\n" + (comment.Length > 3 ? comment[3] : "").Replace("\n", "<br>\n") + "<br>\n(" + comment[2] + ")\n<div align=\"right\">返信</div></div>\n");
                }
            }
            html.Append("</body></html>\n");
            return Encoding.UTF8.GetBytes(html.ToString());
        }
    }
}
