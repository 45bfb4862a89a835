/*
 * Global static switches for cheats, adverts, unlock-all, test purchase flow and invulnerability,
 * plus a default volume of 0.3.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameGlobalsDS
{ 
    public static bool m_sbEnableCheats = false;
	public static string cstrAdmobTestDevice = "";
	public static bool m_sbUnlockAll = false;
	public static bool m_sbShowAdverts = true;
    public static bool m_sbTizVol = true;
    public static float m_sfVolume = 0.3F;
	public static bool m_sbTestIAPFlow = false;
    public static bool m_sbGodMode = false;
    public static bool m_sbNoDie = false;
}
