// Account-service stand-in: the vendor's sign-in and licence service can't be had, so this small HTTP server on
// 127.0.0.1:<port> answers every POST (dang-ky, xac-minh, dang-nhap, refresh-token, update-is-online, dang-xuat,
// dang-xuat-all, check-version, ...) with {"success":"false","msg":...}. It never grants anything and issues no token.
// Each request is printed as "POST /<endpoint>". Usage: mono AccountService.exe <port>
using System;
using System.Net;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        int port;
        if (args.Length != 1 || !int.TryParse(args[0], out port)) { Console.Error.WriteLine("usage: AccountService.exe <port>"); return 2; }
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext c = listener.GetContext();
            Console.WriteLine(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath);
            // "false" as a string: callers compare success.ToString() with "false" and also cast it to bool.
            byte[] body = Encoding.UTF8.GetBytes("{\"success\":\"false\",\"msg\":\"Dịch vụ tài khoản thay thế: từ chối " + c.Request.Url.AbsolutePath.Trim('/') + " (không có máy chủ bản quyền).\"}");
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
    }
}
