/*
 * Match result message: sends the user and match ids, then my_score and rival_score as ints, and
 * reads one string into response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SaveMatch : MessageBase
{

    public string user_unique_id;
    public string match_unique_id;
    public int my_score;
    public int rival_score;

    public string response;
	
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
        writer.Write(match_unique_id);
        writer.Write(my_score);
        writer.Write(rival_score);
    }
    public override void Deserialize(NetworkReader reader)
    {
        response = reader.ReadString();
    }
}
