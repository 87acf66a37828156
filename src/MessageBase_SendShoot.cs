/*
 * Shot message whose read layout mirrors its write layout except for the leading rival_unique_id,
 * so the same fields hold outgoing and incoming data.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_SendShoot : MessageBase
{

    public string rival_unique_id;

    public float     goalkeeper_x;
    public string  strBallRecordPosRot;
    public string  strBallRecordSpeed;
    public int     iIndex;
    public int     iCount;
    public int     iTotal;
    
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(rival_unique_id);

        writer.Write(strBallRecordPosRot);
        writer.Write(strBallRecordSpeed);
        writer.Write(iIndex);
        writer.Write(iCount);
        writer.Write(iTotal);
		// goalkeeper_x goes last on the wire even though it is declared first, and Deserialize
		// reads it last too.
		writer.Write(goalkeeper_x);

    }
    public override void Deserialize(NetworkReader reader)
    {
        strBallRecordPosRot = reader.ReadString();
        strBallRecordSpeed = reader.ReadString();
        iIndex = reader.ReadInt32();
        iCount = reader.ReadInt32();
        iTotal = reader.ReadInt32();
		goalkeeper_x = reader.ReadSingle();
    }
}
