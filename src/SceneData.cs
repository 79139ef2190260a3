/*
 * Holds static state that every script shares and that survives scene loads: menu options, the
 * editor brush, player status and the parent for spawned objects.
 */
using UnityEngine;

[System.Serializable]
public static class SceneData {
    public static bool OPTmusic = true;
    public static bool OPTrestricty = false;
    public static bool OPTrestrictjump = false;
    public static bool wantblank = true;
    public static bool firstload = true;
    /// <summary>
    /// Set to (0, -99, 0) to hide the brush when nothing can be placed.
    /// </summary>
    public static Vector3 brushposition;
    public static int brushtype = 0;
    public static bool editormode = false;
    public static bool inventoryopen = false;
    public static UnityScript.Lang.Array inventory = new int[(25)];
    public static Vector3 playerpos;
    public static int playerhurt = 0;
    public static int sfx = -1;
    public static int currentitem = 0;
    public static int playerHP = 100;
    public static bool canjump = true;
    public static float gunready = 0;
    public static float guncool = 0;
    public static float gunoff = 0;
    public static bool quitting = false;
    public static bool playerdead = false;
    /// <summary>
    /// Set by WORLD.Start; spawners parent new objects under it.
    /// </summary>
    public static Transform warudo;
}
