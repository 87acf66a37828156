/*
 * Sends a rival id and an int command; reading overwrites command with the incoming int, and the
 * rival id is not read.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SendCommand : MessageBase
{

    public string rival_unique_id;

    public int command;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(rival_unique_id);
        writer.Write(command);
    }

    public override void Deserialize(NetworkReader reader)
    {
        command = reader.ReadInt32();
    }
}
