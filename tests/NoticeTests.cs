// The remote notice: its configuration is served by a responder on 127.0.0.1 that the
// tests start and stop, reached through HttpClient's proxy setting.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.VR;
using Xunit;

/// <summary>
/// Serves the notice configuration by pointing HttpClient.DefaultProxy at a loopback listener, so
/// requests sent through the default proxy, whatever their URL, reach this listener and all get the
/// same reply. Both ends change process-wide state, so create it before the fetch and dispose it
/// after.
/// </summary>
public sealed class ConfigResponder : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free port, which is read back from LocalEndpoint once the listener
    /// has started.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// The proxy in effect at construction; Dispose puts it back so later tests don't route through
    /// a stopped listener.
    /// </summary>
    readonly IWebProxy previous = HttpClient.DefaultProxy;

    /// <summary>Answers every request with the body, or with 404 when it is null.</summary>
    public ConfigResponder(string body)
    {
        listener.Start();
        // This must follow Start, because LocalEndpoint holds the assigned port only after the
        // listener is bound.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                // Stopping the listener in Dispose makes AcceptTcpClient throw, and that is how
                // this background thread ends.
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                // Errors on one connection are swallowed so the loop keeps serving later requests.
                try
                {
                    using (client)
                    {
                        var stream = client.GetStream();
                        var request = new StringBuilder();
                        var buffer = new byte[4096];
                        // Reads only until the blank line that ends the headers, or until the peer
                        // closes. Any request body is ignored, since the reply never depends on
                        // the request.
                        for (int read; !request.ToString().Contains("\r\n\r\n") && (read = stream.Read(buffer, 0, buffer.Length)) > 0;)
                            request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        // A null body becomes empty content with a 404 status: new
                        // ConfigResponder(null) answers "HTTP/1.1 404 Not Found" with
                        // Content-Length 0.
                        var content = Encoding.UTF8.GetBytes(body ?? "");
                        // Connection: close and an exact Content-Length tell the client where the
                        // reply ends, and the client is disposed right after the write.
                        var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {(body == null ? "404 Not Found" : "200 OK")}\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                        stream.Write(head); stream.Write(content);
                    }
                }
                catch (Exception) { }
            }
        }) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Stop();
        HttpClient.DefaultProxy = previous;
    }
}

public class NoticeTests : EngineTest
{
    static SecretAdmin Notice => SecretAdmin.Instance;

    /// <summary>
    /// Registers a Menu scene that adds the SecretAdmin notice to the usual menu and VR rig, then
    /// loads it. The tests call it inside a ConfigResponder's using block so the notice's request
    /// reaches the responder.
    /// </summary>
    static void MenuWithNotice()
    {
        Engine.RegisterScene("Menu", () =>
        {
            MenuScenes.BuildMenu();
            VRTests.AddRig();
            var notice = Parts.Make("SecretAdmin", null).AddComponent<SecretAdmin>();
            Parts.Fill(notice, notice.transform);
        });
        Load("Menu");
    }

    static void RunFor(int milliseconds, Func<bool> until)
    {
        // Runs frames until the condition holds or the limit in real milliseconds passes. On
        // timeout it returns silently, so the asserts after it report the failure.
        for (var start = DateTime.UtcNow; (DateTime.UtcNow - start).TotalMilliseconds < milliseconds && !until(); Thread.Sleep(5)) Engine.Frame();
    }

    [Fact]
    public void AServedNoticeShowsItsTextSetsSecretAndTurnsVROff()
    {
        VRSettings.enabled = true;
        // Going by the asserts below, the text before "<p>|" becomes SecretAdminType and the rest
        // becomes the shown text.
        using (new ConfigResponder("SecretUI<p>|The servers are closed"))
        {
            MenuWithNotice();
            // Right after loading, all three notice parts are still hidden because the reply has
            // not been handled yet.
            Assert.False(Notice.Fon.enabled || Notice.SecretAdminText.enabled || Notice.SecretImage.enabled);
            RunFor(5000, () => Notice.Fon.enabled);
        }
        // Checked after the responder is disposed. Fon is the flag RunFor waited on.
        Assert.True(Notice.Fon.enabled && Notice.SecretAdminText.enabled && Notice.SecretImage.enabled);
        Assert.Equal("The servers are closed", Notice.SecretAdminText.text);
        Assert.Equal("SecretUI", Notice.SecretAdminType);
        Assert.Equal(1, PlayerPrefs.GetInt("secret"));
        Assert.False(VRSettings.enabled);
        var rig = GameObject.Find("VRTurnOnOff").GetComponent<VRCameraScript>();
        Assert.False(rig.enabled);
        Assert.True(rig.camera.activeSelf && !rig.VRCamera.activeSelf);
    }

    [Fact]
    public void AFailedFetchLeavesTheNoticeHiddenAndTheMenuRunning()
    {
        using (new ConfigResponder(null))
        {
            MenuWithNotice();
            // Ends early once an "Error:" line shows the failed fetch was logged.
            RunFor(1500, () => Engine.Log.Exists(l => l.StartsWith("Error:")));
        }
        Assert.False(Notice.Fon.enabled);
        Assert.False(PlayerPrefs.HasKey("secret"));
        // The menu still responds after the failure: New Game leads to level0.
        Engine.Click(MainMenu.Instance.Btn_NewGame);
        RunUntilScene("level0", 3);
    }

    [Fact]
    public void LinkGoClicksAndOpensTheStorePage()
    {
        // The 404 keeps the notice hidden, and LinkGo is called directly rather than through a
        // shown button.
        using (new ConfigResponder(null))
        {
            MenuWithNotice();
            Notice.LinkGo();
        }
        Assert.True(Notice.Click.isPlaying);
        Assert.StartsWith("http://store.steampowered.com/app/676760/", Application.openedURL);
    }
}
