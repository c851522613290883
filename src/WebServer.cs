using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System;

namespace Digital_Signage
{
 public class WebServer        {
     static List<string> VideoExtension = new List<string>(){".mp4",".avi"};
// Used for knowing if files requested from the webServer are videos (windows media player html5 
// doesnt play mp4 when used over http, need to stream it in chunks)
     private readonly Func<HttpListenerRequest, string> _responderMethod;
     public static DateTime LastRequestTime = DateTime.MinValue;
     public static int GetSecondsSinceLastRequest()
     {
         // Whole seconds; before any file request LastRequestTime is MinValue, which answers int.MaxValue.
         return (int)Math.Min((DateTime.Now - LastRequestTime).TotalSeconds, int.MaxValue);
     }

     public WebServer(string[] prefixes, Func<HttpListenerRequest, string> method)
 {

 if (!HttpListener.IsSupported)
     {
     throw new NotSupportedException("Needs Windows XP SP2, Server 2003 or later.");
     }
// URI prefixes are required
     if (prefixes == null || prefixes.Length == 0)
         throw new ArgumentException("prefixes");

     if (method == null)
         throw new ArgumentException("method");
// Add the prefixes.
     foreach (string s in prefixes)
     {
         // Prefixes must be added before Start; an invalid prefix throws here.
         _listener.Prefixes.Add(s);
     }
            _responderMethod = method;
            _listener.Start();
        }

public WebServer(Func<HttpListenerRequest, string> method, params string[] prefixes)
: this(prefixes, method) { }
private readonly HttpListener _listener = new HttpListener();
public void Run()
{
 ThreadPool.QueueUserWorkItem((o) =>
 {
     Console.WriteLine("Webserver running...");
     try
     {
     // Each pass blocks in GetContext until a request arrives, then hands that context to a pool
     // thread, so a slow video stream never holds up the next request. Stop makes GetContext
     // throw, which ends this loop through the outer catch.
     while (_listener.IsListening)
     {
         ThreadPool.QueueUserWorkItem((c) =>
             {
             var ctx = c as HttpListenerContext;
                     try
                     {

                         string rstr = _responderMethod(ctx.Request);
                         // The responder returns one of three kinds of string: this sentinel, a
                         // "redirect-to:" marker, or a local file path to serve. Null or empty
                         // writes no body.
                         if (rstr == "keepLocalConnectionAlive")
                         {
                             var buf = Encoding.UTF8.GetBytes(".");
                             ctx.Response.ContentLength64 = buf.Length;
                             ctx.Response.OutputStream.Write(buf, 0, buf.Length);

                         }
                         else if (!string.IsNullOrEmpty(rstr) && rstr.IndexOf("redirect-to:") > -1)
                         {
                             // Everything after the first marker is the target; with a second
                             // marker in the string, only the text up to it is used. Redirect sets
                             // 302, so the 307 is set after it.
                             ctx.Response.Redirect(rstr.Split(new string[] { "redirect-to:" }, StringSplitOptions.None)[1]);
                             ctx.Response.StatusCode = 307;

                         }
                         else
                         {
                             if (!string.IsNullOrEmpty(rstr))
                             {
                                 ctx.Response.AppendHeader("Access-Control-Allow-Origin", "*");   // Allow loading local resources such as images in html served over http
                                 string fileExtension = Path.GetExtension(rstr);
                                 if (!string.IsNullOrEmpty(fileExtension) && VideoExtension.Contains(fileExtension.ToLower()))
                                 {
                                     // Write video out in chunks, because windows media player requires it. Buffer is 64kb
                                     using (FileStream fs = File.OpenRead(rstr))
                                     {
                                         ctx.Response.ContentLength64 = fs.Length;
                                         // Chunked transfer is turned on after the length is set.
                                         // The file goes out in 64 KB reads, so a large video is
                                         // never held in memory whole.
                                         ctx.Response.SendChunked = true;
                                         byte[] buffer = new byte[64 * 1024];
                                         int read;
                                         using (BinaryWriter bw = new BinaryWriter(ctx.Response.OutputStream))
                                         {
                                             while ((read = fs.Read(buffer, 0, buffer.Length)) > 0)
                                             {
                                                 bw.Write(buffer, 0, read);
                                                 bw.Flush(); //seems to have no effect
                                             }

                                             bw.Close();
                                         }

                                     }
                                 }
                                 else
                                 {
                                     // Non-video files are read whole into memory before sending.
                                     byte[] buf = File.ReadAllBytes(rstr);
                                     ctx.Response.ContentLength64 = buf.Length;
                                     ctx.Response.OutputStream.Write(buf, 0, buf.Length);
                                 }
                                 // Only file responses update this timestamp; keep-alive pings and
                                 // redirects leave it unchanged.
                                 LastRequestTime = DateTime.Now;
                             }
                         }
                 }
                     catch (Exception)
                     {
                         // The error is swallowed. A failure before the headers went out answers
                         // 500; after that the status can't change, and the finally block still
                         // closes the stream, so the client gets whatever was written so far.
                         try { ctx.Response.StatusCode = 500; } catch (Exception) { }
                     }
                 finally
                     {
                     // always close the stream
                     ctx.Response.OutputStream.Close();
                 }
             }, _listener.GetContext());
     }
     }
     catch 
     {
     // ignored (listener is closed)
     }
 });
}
public void Stop()
            {
                // Stop followed by Close makes the pending GetContext in Run throw, which the
                // outer catch there absorbs.
                _listener.Stop();
                _listener.Close();
            }
        }
}
