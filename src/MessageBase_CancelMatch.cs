/*
 * Match-cancel message: Serialize sends only user_unique_id, and Deserialize reads one string into
 * response while leaving user_unique_id untouched.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_CancelMatch : MessageBase
{

    public string user_unique_id;

    public string response;
	
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
    }
    public override void Deserialize(NetworkReader reader)
    {
        response = reader.ReadString();
    }
}
