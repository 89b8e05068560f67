// Stand-in for Steamworks.NET and the Steam client (not served here): the types and calls the
// scripts name. The stand-in client is not running, so SteamManager.Initialized is false and the
// calls answer as the API does without a client.
using System;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => false;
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

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>();
    }

    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T>();
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null) { }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t(0);
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => new CSteamID(0);
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => "";
        public static int GetFriendCount(EFriendFlags iFriendFlags) => -1;
        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags) => new CSteamID(0);
        public static string GetFriendPersonaName(CSteamID steamIDFriend) => "";
        public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend) => EPersonaState.k_EPersonaStateOffline;
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats() => false;
        public static bool GetStat(string pchName, out int pData) { pData = 0; return false; }
        public static bool SetStat(string pchName, int nData) => false;
        public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = false; return false; }
        public static bool SetAchievement(string pchName) => false;
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey) => "";
        public static bool StoreStats() => false;
        public static bool ResetAllStats(bool bAchievementsToo) => false;
        public static SteamAPICall_t GetNumberOfCurrentPlayers() => default;
    }
}
