/*
 * Network message for ball state: Serialize sends the local ball's action, position, rotation,
 * velocity and angular velocity, and Deserialize fills the separate rival_ fields, so writing and
 * then reading does not round-trip one object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_BallMove : MessageBase
{

    /// <summary>
    /// Action type codes carried in player_action_type and rival_action_type.
    /// </summary>
    public static readonly int
        BALL_ACTION_POS     = 0,
        BALL_ACTION_HIT     = 1,
        BALL_ACTION_GOAL    = 2;

    public string rival_unique_id;

    public int      player_action_type;
    public Vector3  player_ball_pos;
    public Quaternion   player_ball_rot;
    public Vector3  player_ball_vel;
    public Vector3  player_ball_ang_vel;

    public int      rival_action_type;
    public Vector3  rival_ball_pos;
    public Quaternion   rival_ball_rot;
    public Vector3  rival_ball_vel;
    public Vector3  rival_ball_ang_vel;
    
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(rival_unique_id);

        writer.Write(player_action_type);
        writer.Write(player_ball_pos);
        writer.Write(player_ball_rot);
        writer.Write(player_ball_vel);
        writer.Write(player_ball_ang_vel);
    }
    /// <summary>
    /// Fields are read in the order the other end must write them, and rival_unique_id is written
    /// but never read back.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        rival_action_type   = reader.ReadInt32();
        rival_ball_pos      = reader.ReadVector3();
        rival_ball_rot      = reader.ReadQuaternion();
        rival_ball_vel      = reader.ReadVector3();
        rival_ball_ang_vel  = reader.ReadVector3();
    }
}
