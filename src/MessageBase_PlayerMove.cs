/*
 * Player movement message: Serialize sends the local x, y and velocity after the rival's id, and
 * Deserialize stores the incoming values in the rival_ fields instead.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_PlayerMove : MessageBase
{

    public string rival_unique_id;

    public float player_x;
    public float player_y;
    public Vector3 player_vel;

    public float rival_x;
    public float rival_y;
    public Vector3 rival_vel;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(rival_unique_id);
        writer.Write(player_x);
        writer.Write(player_y);
        writer.Write(player_vel);
    }

    /// <summary>
    /// The rival id is not part of the read layout.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        rival_x = reader.ReadSingle();
        rival_y = reader.ReadSingle();
        rival_vel = reader.ReadVector3();
    }
}
