namespace Photon.Chat.Demo
{
    using Photon.Realtime;

    /// <summary>Extensions for Photon AppSettings to configure Chat.</summary>
    public static class AppSettingsExtensions
    {
        /// <summary>
        /// Copies the Realtime settings into a new ChatAppSettings, so Chat uses the same app id,
        /// version, protocol and server.
        /// </summary>
        public static ChatAppSettings GetChatSettings(this AppSettings appSettings)
        {
            ChatAppSettings chatSettings = new ChatAppSettings();
            chatSettings.AppIdChat = appSettings.AppIdChat;
            chatSettings.AppVersion = appSettings.AppVersion;
            // A null region lets Chat pick the best region. Otherwise the fixed region is kept.
            chatSettings.FixedRegion = appSettings.IsBestRegion ? null : appSettings.FixedRegion;
            chatSettings.NetworkLogging = appSettings.NetworkLogging;
            chatSettings.Protocol = appSettings.Protocol;
            chatSettings.EnableProtocolFallback = appSettings.EnableProtocolFallback;
            chatSettings.Server = (appSettings.IsDefaultNameServer) ? null : appSettings.Server;     // using defaults means, we assign null (if we'd assign) "ns.exitgames.com", this leads to a warning
            // Narrowing cast that is unchecked by default, so an int port above 65535 would wrap.
            chatSettings.Port = (ushort)appSettings.Port;

            return chatSettings;
        }
    }
}
