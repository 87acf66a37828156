/*
 * Login message: Serialize sends the device, game, unique id, app version and Facebook profile
 * strings, and Deserialize fills a different set of fields with the account's record, stats, top
 * list and the active user count.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MessageBase_Login : MessageBase
{

    /// <summary>
    /// Request fields, written by Serialize only.
    /// </summary>
    public int      device_type;
    public int      game_id;
    public string   unique_id;
    public string   app_version;
    public string   facebook_id;
    public string   facebook_name;
    public string   facebook_fname;
    public string   facebook_lname;
    public string   facebook_uname;
    public string   facebook_profile;
    public string   facebook_email;
    public string   facebook_locale;
    public string   facebook_location;
    public string   facebook_gender;
    public string   facebook_bdate;
    public string   facebook_age;
    public string   facebook_picture;

    /// <summary>
    /// Reply fields, filled by Deserialize only; they keep their defaults until a reply is read.
    /// </summary>
    public long     user_id;
    public string   name;
    public string   char_data;
    public string   country;
    public int      win;
    public int      lost;
    public int      draw;
    public int      current_point;
    public int      total_point;
    public int      goals_for;
    public int      goals_against;
    public int      rank;
    public string   top_list;

    public int      active_user_count;
    public string   response_unique_id;
	
    /// <summary>
    /// Writes two ints and then fifteen strings, and the reading side must use the same order and
    /// types.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(device_type);
        writer.Write(game_id);
        writer.Write(unique_id);
        writer.Write(app_version);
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
    /// Reads a long, three strings, eight ints, a string, an int and a string, in this order; a
    /// reply with a different layout shifts every later field.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        user_id         =  reader.ReadInt64 ();
        name            =  reader.ReadString ();

        char_data       =  reader.ReadString ();
        country         =  reader.ReadString ();

        win            =  reader.ReadInt32 ();
        lost           =  reader.ReadInt32 ();
        draw           =  reader.ReadInt32 ();
        current_point  =  reader.ReadInt32 ();
        total_point    =  reader.ReadInt32 ();
        goals_for      =  reader.ReadInt32 ();
        goals_against  =  reader.ReadInt32 ();
        rank           =  reader.ReadInt32 ();
        top_list       =  reader.ReadString ();

        active_user_count   = reader.ReadInt32 ();
        // response_unique_id is a separate field from the unique_id sent in the request.
        response_unique_id  = reader.ReadString ();
    }
}
