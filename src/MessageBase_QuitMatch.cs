/*
 * Quit-match message: sends the user, rival and match unique ids as three strings, and reads one
 * string into response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_QuitMatch : MessageBase
{

    public string user_unique_id;
    public string rival_unique_id;
    public string match_unique_id;

    public string response;
	
    /// <summary>
    /// The written order is user, then rival, then match.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
        writer.Write(rival_unique_id);
        writer.Write(match_unique_id);
    }
    public override void Deserialize(NetworkReader reader)
    {
        response = reader.ReadString();
    }
}
