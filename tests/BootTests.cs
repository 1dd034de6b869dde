/*
 * Checks start-up against the configuration server: a boot fetches project, scene and ad-sequence
 * records into GDKSettings and EMSettings, an unknown user signature is reported as not found, and
 * an unreachable server makes the fetch fail and be tried again.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootSetsAdsAndSequencesFromTheConfigServer()
    {
        using var play = new Play();
        play.Do("wait 0.5");
        Assert.True(play.Logged("Project Record Fetched From Server.") && play.Logged("Scene Record Fetched From Server.") && play.Logged("Ad Sequence Record Fetched From Server."));
        Assert.True(GDKSettings.IsCrossPromoEnabled());
        Assert.Equal(AdTypes.Both, GDKSettings.GetCurrentSceneAdType(Scenes.LevelSelection));
        Assert.False(GDKSettings.GetCurrentSceneAdStatus(Scenes.PlayerSelection));
        Assert.Equal(5, EMSettings.GetInterstitialSequencesLength());
        Assert.Equal(InterstitialAdSequence.AdvertType.VUNGLEVIDEOINTERSTITIAL, EMSettings.GetPrimaryInterstitialAdSequence(4));
        Assert.Null(Play.At("GDK_Initializer"));
    }

    [Fact]
    public void AnUnknownSignatureIsNotFound()
    {
        using var play = new Play(boot: false);
        ((EMSettings)Resources.Load("BrireLio/EasyMonetizer/EMSettings")).UserSignature = "0123456789abcdef0123456789abcdef01234567";
        // Booted only after the signature is set, so the fetch uses it.
        GameScenes.Boot();
        play.Do("wait 0.5");
        Assert.True(play.Logged("Project Record Not Found"));
        Assert.False(GDKSettings.IsCrossPromoEnabled());
    }

    [Fact]
    public void WithNoServerTheFetchFailsAndIsTriedAgainAfterAMinute()
    {
        // Opening a listener on port 0 gets a free port, and stopping it leaves nothing listening
        // there, so the proxy set below sends every request to a closed port.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        using var play = new Play(boot: false);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        GameScenes.Boot();
        // At 59 s only the first attempt has failed; by 61 s the retry a minute later has failed
        // too.
        play.Do("wait 59");
        Assert.Equal(1, play.Count("Fetch Failed"));
        play.Do("wait 2");
        Assert.Equal(2, play.Count("Fetch Failed"));
    }
}
