using Steamworks;
using UnityEngine;

/// <summary>
/// Keeps Steam running through every scene: starts it, answers its calls every frame, and holds
/// the leaderboard services (the components beside it).
/// </summary>
public class SteamManager : MonoBehaviour
{
    public static SteamManager Instance { get; private set; }
    public static bool Initialized { get; private set; }
    public SteamLeaderBoard SteamLeaderBoard;
    public SteamLeaderBoard_SP SteamLeaderBoard_SP;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        Initialized = SteamAPI.Init();
        SteamLeaderBoard = GetComponent<SteamLeaderBoard>();
        SteamLeaderBoard_SP = GetComponent<SteamLeaderBoard_SP>();
    }

    private void Update()
    {
        if (Initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }
}
