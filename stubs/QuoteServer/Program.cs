// A stand-in for the web service that Events.btnSubmitClick posts quote requests to. It listens on
// the loopback URL given on its command line, takes POST /getQuote, prints the configuration that
// it received, and answers "1" when the body parses and carries a ClientEmail with an '@', else "0".
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

var listener = new HttpListener();
listener.Prefixes.Add(args[0].TrimEnd('/') + "/");
listener.Start();
Console.WriteLine("Quote service listening on " + args[0]);
while (true)
{
    var context = listener.GetContext();
    string answer = "0";
    if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/getQuote")
    {
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        Console.WriteLine("Quote request received:");
        try
        {
            using var json = JsonDocument.Parse(body);
            foreach (var field in json.RootElement.EnumerateObject())
            {
                Console.WriteLine("  " + field.Name + ": " + field.Value);
            }
            if (json.RootElement.TryGetProperty("ClientEmail", out var email) && email.ValueKind == JsonValueKind.String
                && email.GetString().Contains('@'))
            {
                answer = "1";
            }
        }
        catch (JsonException)
        {
            Console.WriteLine("  not JSON: " + body);
        }
        Console.WriteLine("Answered " + answer);
    }
    else
    {
        context.Response.StatusCode = 404;
    }
    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
    context.Response.Close();
}
