/*
 * Runs a local server on a free loopback port, serving files from the test's base directory, and
 * builds clients that point at it. Settings come from platform.json, and each client gets
 * keys/seller_private.xml plus a chosen platform key file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Script.Serialization;
using Lorlarix.Api;
using Lorlarix.Stub;

namespace Lorlarix.Api.Tests
{
    /// <summary>
    /// Starts the platform's stand-in on a free loopback port and makes clients with the settings
    /// and keys of stubs/platform.json and stubs/keys/.
    /// </summary>
    public sealed class StubPlatform : IDisposable
    {
        private static readonly String Folder = AppDomain.CurrentDomain.BaseDirectory;

        private readonly LorlarixServer server;
        private readonly String url;
        public readonly Dictionary<String, Object> Settings;

        public StubPlatform()
        {
            // Port 0 makes the OS choose a free port; the probe only learns that number and is
            // stopped so the server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new LorlarixServer(Folder);
            server.Start(url + "/");
            Settings = (Dictionary<String, Object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(Path.Combine(Folder, "platform.json")));
        }

        /// <summary>
        /// A null appsecret falls back to the one in settings, and platformKey names a file under
        /// keys, so a caller can swap either one.
        /// </summary>
        public DefaultLorlarixClient Client(String appsecret = null, String platformKey = "platform_public.xml")
        {
            return new DefaultLorlarixClient(url, (String)Settings["appkey"], appsecret ?? (String)Settings["appsecret"], (String)Settings["sellerId"],
                File.ReadAllText(Path.Combine(Folder, "keys", "seller_private.xml")), File.ReadAllText(Path.Combine(Folder, "keys", platformKey)));
        }

        public String User(int index, String key)
        {
            // users is a JSON array of objects: index picks one object, key picks a field in it,
            // and that field's value must be a string.
            return (String)((Dictionary<String, Object>)((Object[])Settings["users"])[index])[key];
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }
}
