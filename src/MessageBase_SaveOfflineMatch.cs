/*
 * Works like the match result message but without a match id: it sends the user id and both
 * scores, then reads one string into response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SaveOfflineMatch : MessageBase
{

    public string user_unique_id;
    public int my_score;
    public int rival_score;

    public string response;
	
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
        writer.Write(my_score);
        writer.Write(rival_score);
    }
    public override void Deserialize(NetworkReader reader)
    {
        response = reader.ReadString();
    }
}
