/*
 * Holds the scene names as string constants, so every scene load, such as the return to the lobby,
 * uses one shared spelling.
 */
using UnityEngine;

class SceneName : Singleton<SceneName> {
    public const string ini = "Ini";
    public const string login = "Login";
    public const string lobby = "Lobby";
    public const string selectLevel = "SelectLevel";
    public const string fighting = "Fighting";
    public const string loading = "Loading";
    public const string loadData = "LoadData";
    public const string roleSelect = "RoleSelect";
}
