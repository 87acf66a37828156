/*
 * Ready message: sends the user and match unique ids as two strings and reads one string reply
 * into response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SendReady : MessageBase
{

    public string user_unique_id;
    public string match_unique_id;

    public string response;
    
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
        writer.Write(match_unique_id);
    }
    public override void Deserialize(NetworkReader reader)
    {
        response = reader.ReadString();
    }
}
