/*
 * Checks two things. First, the online canvas uses the UI camera, and the character camera's
 * viewport is fitted to the screen anchors and disabled when an anchor object goes inactive.
 * Second, player moves, ball moves and commands sent by one peer reach the other peer, where the
 * values appear under rival-side field names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void TheViewportFitsTheAnchorsAndTheCanvasTakesTheIgnoreRaycastCamera()
	{
		using (Play play = new Play())
		{
			play.Main.m_OnlineScene.SetActive(true);
			Assert.Equal("UICamera", play.Find("Canvas").GetComponent<Canvas>().worldCamera.name);
			play.Online.m_Character.gameObject.SetActive(true);
			play.Frames(2);
			Camera cam = play.Find("CharacterCamera").GetComponent<Camera>();
			Rect r = cam.rect;
			// Rounds to four places so that float noise in the computed rect can't fail the
			// comparison.
			Assert.Equal(new[] { 0.3875, 0.2, 0.225, 0.6 }, new[] { r.x, r.y, r.width, r.height }.Select(v => System.Math.Round(v, 4)));
			Assert.Equal(0.6f, cam.orthographicSize, 4);

			play.Find("TopLeft").SetActive(false);
			// One frame after an anchor object is deactivated, the camera is off.
			play.Frames(1);
			Assert.False(cam.enabled);
		}
	}

	[Fact]
	public void MovesAndCommandsReachTheRivalInTheirOwnOrder()
	{
		// Both peers talk through this local server for the length of the block.
		using (new Server())
		using (Play play = new Play())
		{
			Peer one = new Peer(play, "one"), two = new Peer(play, "two");
			// The sender fills the player_* fields and the receiver reads the same values from
			// rival_* fields. For example, player_vel.z 3 arrives as rival_vel.z 3.
			one.client.Send(Networking_msgType.PlayerMove, new MessageBase_PlayerMove { rival_unique_id = "two", player_x = 1.5f, player_y = -2f, player_vel = new Vector3(1, 2, 3) });
			one.client.Send(Networking_msgType.BallMove, new MessageBase_BallMove { rival_unique_id = "two", player_action_type = MessageBase_BallMove.BALL_ACTION_GOAL, player_ball_pos = new Vector3(4, 5, 6), player_ball_rot = new Quaternion(0, 1, 0, 0) });
			one.client.Send(Networking_msgType.SendCommand, new MessageBase_SendCommand { rival_unique_id = "two", command = NetworkingManager.COMMAND_SMILEY_2 });

			MessageBase_PlayerMove move = two.Read<MessageBase_PlayerMove>(Networking_msgType.PlayerMove);
			Assert.Equal(new[] { 1.5f, -2f, 3f }, new[] { move.rival_x, move.rival_y, move.rival_vel.z });
			MessageBase_BallMove ball = two.Read<MessageBase_BallMove>(Networking_msgType.BallMove);
			// The goal action arrives as the number 2, the z of (4,5,6) arrives as 6 and the
			// rotation's y arrives as 1.
			Assert.Equal(new[] { 2f, 6f, 1f }, new[] { ball.rival_action_type, ball.rival_ball_pos.z, ball.rival_ball_rot.y });
			Assert.Equal(NetworkingManager.COMMAND_SMILEY_2, two.Read<MessageBase_SendCommand>(Networking_msgType.SendCommand).command);
		}
	}
}
