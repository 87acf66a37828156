/*
 * Sends a unique id and a character data string; Deserialize is empty, so no reply fields are
 * read.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SaveCharacter : MessageBase
{

    public string unique_id;
    public string char_data;
	
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(unique_id);
        writer.Write(char_data);
    }
    public override void Deserialize(NetworkReader reader)
    {
    }
}
