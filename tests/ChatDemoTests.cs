/*
 * Runs the chat demo scene inside the two-client test game. It checks the app id warning, channel
 * selection, and how general app settings become chat settings.
 */
using System;
using Photon.Chat;
using Photon.Chat.Demo;
using Photon.Realtime;
using Xunit;

public class ChatDemoTests
{
    static Game ChatDemo(string appId)
    {
        // The variable is set only around the constructor and removed right after, since a null
        // value makes SetEnvironmentVariable delete it. This keeps a chat app id from carrying
        // over into later games in the same process.
        Environment.SetEnvironmentVariable("CHAT_APP_ID", appId);
        Game game = new Game();
        Environment.SetEnvironmentVariable("CHAT_APP_ID", null);
        game.Do("A load ChatDemo\nwait 0.1");
        return game;
    }

    [Fact]
    public void ClickingAChannelShowsItInTheChat()
    {
        Game game = ChatDemo(null);
        game.Do("A click Channel Lobby");
        Assert.Contains("A   Channel \"Lobby\"", game.Do("A show"));
    }

    [Fact]
    public void CheckerWarnsOnlyWithoutAChatAppId()
    {
        Assert.Contains("A   Description \"<Color=Red>WARNING:", ChatDemo(null).Do("A show"));
        string screen = ChatDemo("app-7").Do("A show");
        Assert.Contains("A   Description \"\"", screen);
        Assert.Contains("chat app id: app-7, version: , region: none, protocol: Udp, server: none", screen);
    }

    [Fact]
    public void ChatSettingsKeepAFixedRegionAndServerButDropTheDefaults()
    {
        AppSettings app = new AppSettings { AppIdChat = "id", AppVersion = "1.2", Protocol = ConnectionProtocol.Tcp, Port = 5058 };
        ChatAppSettings chat = app.GetChatSettings();
        // The port is compared as a ushort because the array elements are boxed, and a boxed int
        // 5058 would not equal a boxed ushort 5058.
        Assert.Equal(new object[] { "id", "1.2", null, null, ConnectionProtocol.Tcp, (ushort)5058 }, new object[] { chat.AppIdChat, chat.AppVersion, chat.FixedRegion, chat.Server, chat.Protocol, chat.Port });

        app.FixedRegion = "eu";
        app.Server = "chat.local";
        chat = app.GetChatSettings();
        Assert.Equal("eu", chat.FixedRegion);
        Assert.Equal("chat.local", chat.Server);
    }
}
