/*
 * Sends a user's unique id plus thirteen Facebook profile strings, and reads one string back into
 * response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_ConnectFacebook : MessageBase
{

    public string user_unique_id;
    public string facebook_id;
    public string facebook_name;
    public string facebook_fname;
    public string facebook_lname;
    public string facebook_uname;
    public string facebook_profile;
    public string facebook_email;
    public string facebook_locale;
    public string facebook_location;
    public string facebook_gender;
    public string facebook_bdate;
    public string facebook_age;
    public string facebook_picture;

    /// <summary>
    /// Stays null until Deserialize runs.
    /// </summary>
    public string response;
	
    /// <summary>
    /// Fourteen strings go out in declaration order, and the receiver must read them in exactly
    /// this order, since the writer adds no field names.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(user_unique_id);
        writer.Write(facebook_id);
        writer.Write(facebook_name);
        writer.Write(facebook_fname);
        writer.Write(facebook_lname);
        writer.Write(facebook_uname);
        writer.Write(facebook_profile);
        writer.Write(facebook_email);
        writer.Write(facebook_locale);
        writer.Write(facebook_location);
        writer.Write(facebook_gender);
        writer.Write(facebook_bdate);
        writer.Write(facebook_age);
        writer.Write(facebook_picture);
        
    }
    /// <summary>
    /// None of the request fields are filled here; only response changes.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {

        response = reader.ReadString();
    }
}
