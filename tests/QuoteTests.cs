// The quote request, against a listener of the test's own on a free loopback port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads scene 0 and opens the quote form with btnQuote_click before it runs.
/// </summary>
public class QuoteTests : Play
{
    Events events;

    public QuoteTests()
    {
        Load(0);
        events = Script<Events>();
        events.btnQuote_click();
    }

    static int FreePort()
    {
        // Binding to port 0 lets the system pick a free port, which is read and then released for
        // the HttpListener to take.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Submits the e-mail to a listener that answers reply; returns the request it saw.</summary>
    string Submit(string email, string reply)
    {
        Obj("TextEmail").GetComponent<Text>().text = email;
        var listener = new HttpListener();
        int port = FreePort();
        // HttpListener prefixes must end with a slash.
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string request = null;
        // The task serves exactly one request, records its method, path and body, and answers with
        // reply. The request stays null if none arrives.
        var server = Task.Run(() =>
        {
            var context = listener.GetContext();
            request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
            context.Response.Close();
        });
        // The URL has no trailing slash, and the /getQuote path is added by Events.
        events.serverURL = "http://127.0.0.1:" + port;
        events.btnSubmitClick();
        // Stopping the listener frees the port and ends a GetContext that is still waiting when no
        // request came.
        listener.Stop();
        return request;
    }

    [Fact]
    public void AValidEmailPostsTheSettingsAndAReplyOfOneShowsTheSuccessPopup()
    {
        string request = Submit("buyer@example.com", "1");
        // The body is JSON holding the default boat settings plus the e-mail.
        Assert.Equal("POST /getQuote {\"BoatColor\":\"White\",\"HullColor\":\"White\",\"BoatSpoiler\":\"One\",\"ClientEmail\":\"buyer@example.com\"}", request);
        Assert.True(Shown("popEmailOK"));
        Assert.False(Shown("popError"));
    }

    [Fact]
    public void AnInvalidEmailIsRefusedAndCleared()
    {
        foreach (string email in new[] { "buyer.example.com", "buyer@example" })
        {
            // A null request means nothing was sent for the invalid address.
            Assert.Null(Submit(email, "1"));
            Assert.True(Shown("popError"));
            Assert.Equal("Invalid Email Entered", TextOf("PopErrorText"));
            Assert.Equal("", TextOf("TextEmail"));
        }
    }

    [Fact]
    public void AnyOtherReplyOrNoServiceShowsTheConnectionError()
    {
        // A reply other than "1" gives the connection error.
        Submit("buyer@example.com", "0");
        Assert.Equal("Please ensure you are connected to the internet", TextOf("PopErrorText"));
        events.btnBack_click();
        // A fresh free port has no listener, so the connection fails and the same message is
        // shown.
        events.serverURL = "http://127.0.0.1:" + FreePort();
        events.btnSubmitClick();
        Assert.True(Shown("popError"));
        Assert.Equal("Please ensure you are connected to the internet", TextOf("PopErrorText"));
        Assert.False(Shown("popEmailOK"));
    }
}
