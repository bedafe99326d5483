/*
 * Wraps HttpWebRequest in three static helpers: resolving a redirect target, reading a page as
 * UTF-8 text, and streaming a URL to a file. Each first forces a garbage collection and sets
 * process-wide ServicePointManager values, a limit of 10 connections per host and TLS 1.2 only, so
 * those settings hold for every later request in the program. The redirect and download helpers
 * catch every exception and return the string "error", which callers compare against; HttpGet lets
 * exceptions reach its caller.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Unsplash4Win
{
    class NetCore
    {
        /// <summary>
        /// Http301跳转
        /// </summary>
        public static string HttpRedirect(string url, string queryStr)
        {
            GC.Collect();
            ServicePointManager.DefaultConnectionLimit = 10;
            // TLS1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // queryStr, when given, is added as a query string after "?"; "" leaves the URL
            // unchanged.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url + (queryStr == "" ? "" : "?") + queryStr);
            request.KeepAlive = false;
            // With redirects off, a 3xx reply is returned as it is, so its Location header can be
            // read; HEAD asks for headers only, with no body.
            request.AllowAutoRedirect = false;
            request.Method = "HEAD";
            request.Timeout = 15000;
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // Null when the reply has no Location header, such as a plain 200, so callers then
                // get null rather than "error".
                string result = response.Headers["Location"];
                response.Close();
                request.Abort();
                request = null;
                return result;
            }
            catch (Exception)
            {
                request.Abort();
                request = null;
                return "error";
            }
        }

        /// <summary>
        /// HttpGet
        /// </summary>
        public static string HttpGet(string url, string queryStr)
        {
            GC.Collect();
            ServicePointManager.DefaultConnectionLimit = 10;
            // TLS1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url + (queryStr == "" ? "" : "?") + queryStr);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            // There is no try block here, so a timeout, a name lookup failure or an HTTP error
            // status raises an exception straight to the caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();
            response.Close();
            request.Abort();
            return retString;
        }

        /// <summary>
        /// httpdown
        /// </summary>
        public static string HttpDownload(string url, string path)
        {
            GC.Collect();
            ServicePointManager.DefaultConnectionLimit = 10;
            // TLS1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream stream = null;
            try
            {
                request = WebRequest.Create(url) as HttpWebRequest;
                request.KeepAlive = false; //关闭长连接
                request.Timeout = 15000;
                response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                // FileMode.Create truncates any existing file, so repeated downloads to the same
                // path overwrite it.
                stream = new FileStream(path, FileMode.Create, FileAccess.Write);
                byte[] bArr = new byte[1024];
                // Copies in 1 KB chunks until Read returns 0 at the end of the stream; a
                // 2,500-byte body is written as 1024, 1024 and 452 bytes.
                int size = responseStream.Read(bArr, 0, bArr.Length);
                while (size > 0)
                {
                    stream.Write(bArr, 0, size);
                    size = responseStream.Read(bArr, 0, bArr.Length);
                }
                stream.Close();
                responseStream.Close();
                response.Close();
                request.Abort();
                response = null;
                request = null;
                // Success returns the path unchanged, which callers tell apart from the "error"
                // string.
                return path;
            }
            catch (Exception)
            {
                // Closing the file stream releases the handle on a partly written file; that
                // partial file stays on disk.
                if (stream != null) stream.Close();
                if (response != null) response.Close();
                if (request != null) request.Abort();
                request = null;
                return "error";
            }


        }


    }
}
