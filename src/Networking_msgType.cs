/*
 * Numeric message type codes, one short per message kind, running from 101 to 113; each name
 * matches the suffix of a MessageBase_ class here.
 */
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour but holds only static fields.
/// </summary>
public class Networking_msgType : MonoBehaviour
{
    // ---------------------------------------------------------------------------

    public static short
        Login               = 101,
        StartMatch          = 102,
        PlayerMove          = 103,
        BallMove            = 104,
        SaveCharacter       = 105,
        SendCommand         = 106,
        SendReady           = 107,
        SaveMatch           = 108,
        QuitMatch           = 109,
        CancelMatch         = 110,
        ConnectFacebook     = 111,
        SaveOfflineMatch    = 112,
		SendShoot			= 113;
    // ---------------------------------------------------------------------------
}
