// Stand-in for Steamworks.NET and the Steam client with its stats service (not served here): an
// in-memory client for one user and one app. SteamClient is the host's part (not a Steamworks
// type): it defines the achievements and stats, the user and friends, starts the client running
// or stopped and opens the overlay. Answers arrive as callbacks on a later frame, run by
// SteamManager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    /// <summary>
    /// Initialized depends only on an instance existing and on SteamClient.Running; no Steam API is
    /// started. Steamworks.NET's SteamManager instead calls SteamAPI.Init in Awake and reports
    /// whether that succeeded.
    /// </summary>
    public static bool Initialized => instance != null && Steamworks.SteamClient.Running;

    void Awake()
    {
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update() => Steamworks.SteamClient.RunCallbacks();
}

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }
    public enum EFriendFlags { k_EFriendFlagImmediate = 4 }
    public enum EPersonaState { k_EPersonaStateOffline, k_EPersonaStateOnline }

    public struct AppId_t { public uint m_AppId; public AppId_t(uint value) { m_AppId = value; } }
    public struct SteamAPICall_t { public ulong m_SteamAPICall; }
    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() => m_SteamID.ToString();
    }
    public struct CGameID
    {
        readonly ulong id;
        public CGameID(AppId_t appId) { id = appId.m_AppId; }
        public static explicit operator ulong(CGameID gameId) => gameId.id;
    }

    public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; public CSteamID m_steamIDUser; }
    public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserAchievementStored_t { public ulong m_nGameID; public string m_rgchAchievementName; public uint m_nCurProgress, m_nMaxProgress; }
    public struct GameOverlayActivated_t { public byte m_bActive; }
    public struct NumberOfCurrentPlayers_t { public byte m_bSuccess; public int m_cPlayers; }

    /// <summary>The stand-in client: its settings and state (the host's part).</summary>
    public static class SteamClient
    {
        internal class Stat { public int stored, local; public int? max; }
        internal class Achievement { public string name, description; public bool stored, local; }

        public static bool Running = true;
        public static uint AppId = 480;
        public static string PersonaName = "Player";
        public static ulong UserId = 76561197960265729;
        public static int RunningClients = 1;
        public static readonly List<(ulong id, string name, EPersonaState state)> Friends = new List<(ulong, string, EPersonaState)>();
        internal static readonly Dictionary<string, Stat> stats = new Dictionary<string, Stat>();
        internal static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        internal static bool statsReceived;
        internal static readonly List<(object payload, ulong call, int frame)> pending = new List<(object, ulong, int)>();
        internal static readonly List<Delegate> callbacks = new List<Delegate>();
        internal static readonly List<ICallResult> callResults = new List<ICallResult>();
        static ulong nextCall = 1;

        static SteamClient() => Engine.Cleared += () =>
        {
            Running = true; AppId = 480; PersonaName = "Player"; RunningClients = 1; statsReceived = false;
            Friends.Clear(); stats.Clear(); achievements.Clear(); pending.Clear(); callbacks.Clear(); callResults.Clear();
        };

        public static void DefineAchievement(string apiName, string displayName, string description, bool achieved = false) =>
            achievements[apiName] = new Achievement { name = displayName, description = description, stored = achieved, local = achieved };
        public static void DefineStat(string apiName, int value = 0, int? max = null) =>
            stats[apiName] = new Stat { stored = value, local = value, max = max };
        /// <summary>Whether the service holds the achievement as unlocked.</summary>
        public static bool Unlocked(string apiName) => achievements[apiName].stored;
        public static int StoredStat(string apiName) => stats[apiName].stored;
        public static void SetOverlay(bool active) => Post(new GameOverlayActivated_t { m_bActive = (byte)(active ? 1 : 0) });

        /// <summary>Sends a callback, delivered on a later frame.</summary>
        public static void Post(object payload, ulong call = 0) => pending.Add((payload, call, Time.frameCount));

        internal static SteamAPICall_t Call(object answer)
        {
            var handle = new SteamAPICall_t { m_SteamAPICall = nextCall++ };
            Post(answer, handle.m_SteamAPICall);
            return handle;
        }

        internal static void RunCallbacks()
        {
            foreach (var item in pending.Where(p => p.frame < Time.frameCount).ToList())
            {
                pending.Remove(item);
                if (item.payload is UserStatsReceived_t r && r.m_nGameID == AppId && r.m_eResult == EResult.k_EResultOK) Load();
                foreach (var handler in callbacks.ToList())
                    if (handler.GetType().GetGenericArguments().SequenceEqual(new[] { item.payload.GetType() })) handler.DynamicInvoke(item.payload);
                foreach (var result in callResults.ToList()) result.Deliver(item.payload, item.call);
            }
        }

        static void Load()
        {
            statsReceived = true;
            foreach (var s in stats.Values) s.local = s.stored;
            foreach (var a in achievements.Values) a.local = a.stored;
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        /// <summary>
        /// The delegate stays in the client's static list until the engine is cleared. The returned
        /// Callback holds nothing and has no Dispose or Unregister, unlike Steamworks.NET, where
        /// disposing a Callback unregisters its handler.
        /// </summary>
        public static Callback<T> Create(DispatchDelegate func)
        {
            SteamClient.callbacks.Add(func);
            return new Callback<T>();
        }
    }

    internal interface ICallResult { void Deliver(object payload, ulong call); }

    public sealed class CallResult<T> : ICallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate handler;
        ulong call;
        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            var result = new CallResult<T> { handler = func };
            SteamClient.callResults.Add(result);
            return result;
        }
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            call = hAPICall.m_SteamAPICall;
            if (func != null) handler = func;
        }
        void ICallResult.Deliver(object payload, ulong call)
        {
            if (call != 0 && call == this.call && payload is T answer) { this.call = 0; handler?.Invoke(answer, false); }
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t(SteamManager.Initialized ? SteamClient.AppId : 0);
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => new CSteamID(SteamManager.Initialized ? SteamClient.UserId : 0);
    }

    public static class SteamFriends
    {
        static bool Up => SteamManager.Initialized;
        public static string GetPersonaName() => Up ? SteamClient.PersonaName : "";
        public static int GetFriendCount(EFriendFlags iFriendFlags) => Up ? SteamClient.Friends.Count : -1;
        /// <summary>
        /// An index out of range throws here, while Steam returns an invalid ID for it.
        /// </summary>
        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags) => new CSteamID(Up ? SteamClient.Friends[iFriend].id : 0);
        public static string GetFriendPersonaName(CSteamID steamIDFriend) => SteamClient.Friends.FirstOrDefault(f => f.id == steamIDFriend.m_SteamID).name ?? "";
        public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend) => SteamClient.Friends.FirstOrDefault(f => f.id == steamIDFriend.m_SteamID).state;
    }

    public static class SteamUserStats
    {
        static bool Ready => SteamManager.Initialized && SteamClient.statsReceived;

        public static bool RequestCurrentStats()
        {
            if (!SteamManager.Initialized) return false;
            // The answer is made on the spot and always reports OK, arriving on a later frame
            // through RunCallbacks. Steam fetches the stats from its servers and can report a
            // failure.
            SteamClient.Post(new UserStatsReceived_t { m_nGameID = SteamClient.AppId, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamUser.GetSteamID() });
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            bool known = Ready && SteamClient.stats.ContainsKey(pchName);
            pData = known ? SteamClient.stats[pchName].local : 0;
            return known;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!Ready || !SteamClient.stats.ContainsKey(pchName)) return false;
            SteamClient.stats[pchName].local = nData;
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            bool known = Ready && SteamClient.achievements.ContainsKey(pchName);
            pbAchieved = known && SteamClient.achievements[pchName].local;
            return known;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!Ready || !SteamClient.achievements.ContainsKey(pchName)) return false;
            SteamClient.achievements[pchName].local = true;
            return true;
        }

        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            if (!SteamClient.achievements.TryGetValue(pchName, out var a)) return "";
            // Only "name" and "desc" give text. "hidden" gives "" here, whereas Steam answers "0"
            // or "1".
            return pchKey == "name" ? a.name : pchKey == "desc" ? a.description : "";
        }

        /// <summary>Sends the changed stats and achievements: a stat over its maximum is refused and reverted.</summary>
        public static bool StoreStats()
        {
            if (!Ready) return false;
            var result = EResult.k_EResultOK;
            foreach (var s in SteamClient.stats.Values)
            {
                if (s.max.HasValue && s.local > s.max) { s.local = s.stored; result = EResult.k_EResultInvalidParam; }
                else s.stored = s.local;
            }
            SteamClient.Post(new UserStatsStored_t { m_nGameID = SteamClient.AppId, m_eResult = result });
            foreach (var pair in SteamClient.achievements.Where(p => p.Value.local && !p.Value.stored))
            {
                pair.Value.stored = true;
                SteamClient.Post(new UserAchievementStored_t { m_nGameID = SteamClient.AppId, m_rgchAchievementName = pair.Key });
            }
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (!SteamManager.Initialized) return false;
            foreach (var s in SteamClient.stats.Values) s.stored = s.local = 0;
            if (bAchievementsToo) foreach (var a in SteamClient.achievements.Values) a.stored = a.local = false;
            return true;
        }

        public static SteamAPICall_t GetNumberOfCurrentPlayers() =>
            SteamClient.Call(new NumberOfCurrentPlayers_t { m_bSuccess = (byte)(SteamManager.Initialized ? 1 : 0), m_cPlayers = SteamClient.RunningClients });
    }
}
