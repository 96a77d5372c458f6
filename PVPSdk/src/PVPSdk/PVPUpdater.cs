using System;
using UnityEngine;

namespace PVPSdk
{
    /// <summary>
    /// Hidden object made by PVPGlobal.Init: its Update runs on the main thread what the network
    /// threads queued (replies, broadcasts, timeouts), so the handlers fire there. Also keeps the
    /// SDK's few saved values in PlayerPrefs.
    /// </summary>
    internal class PVPUpdater : MonoBehaviour
    {
        private const string DEVICE_ID_KEY = "PVPSdk.DeviceId";
        private static PVPUpdater instance;

        internal static void Create()
        {
            if (instance != null)
                return;
            GameObject go = new GameObject("PVPSdk");
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PVPUpdater>();
        }

        void Update()
        {
            Connection.CheckTimeouts();
            // A handler that throws ends this frame's run; the rest waits for the next frame.
            Action action;
            while (Connection.TryDequeue(out action))
                action();
        }

        internal static byte[] Load(string key)
        {
            string value = PlayerPrefs.GetString(key, "");
            return value == "" ? null : Convert.FromBase64String(value);
        }

        internal static void Save(string key, byte[] value)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(value));
        }

        /// <summary>
        /// This install's id for guest logins, made once.
        /// </summary>
        internal static string DeviceId()
        {
            string id = PlayerPrefs.GetString(DEVICE_ID_KEY, "");
            if (id == "")
            {
                id = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(DEVICE_ID_KEY, id);
            }
            return id;
        }
    }
}
