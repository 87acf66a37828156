/*
 * Match start message: sends the user's unique id and a room id, and reads back the rival's name,
 * id, character data, country, rank, a host flag and the match id.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_StartMatch : MessageBase
{

    public string unique_id;
    public int room_id;

    public string rival_name;
    public string rival_unique_id;
    public string rival_char_data;
    public string rival_country;
    public int rival_rank;
    public bool is_host;
    public string match_unique_id;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(unique_id);
        writer.Write(room_id);
    }
    public override void Deserialize(NetworkReader reader)
    {
        rival_name = reader.ReadString();
        rival_unique_id = reader.ReadString();
        rival_char_data = reader.ReadString();
        rival_country = reader.ReadString();
        rival_rank = reader.ReadInt32();
        // Read as a bool between rank and match id, so the writer must put it in the same
        // position.
        is_host = reader.ReadBoolean();
        match_unique_id = reader.ReadString();
    }
}
