/*
 * Plays whole rounds, each started by World.Round from the menu with seeded randomness, and
 * advances them frame by frame through Host. Most tests set a transform directly, often onto a
 * leader's checkCollider, to cause a contact on the next frame. Then they check leaders,
 * followers, sizes, ranks, UI text and saved progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void DragPlacesTheJoystickAndTurnsThePlayersLeader()
    {
        MoveController player = World.Round().Player;
        Vector3 start = player.transform.position;

        // The touch point fixes where the joystick's parent appears, and a 200-pixel drag to the
        // right reads as a full x axis of 1.
        Host.Touch(360, 640);
        Host.Drag(560, 640);
        Joystick joystick = TouchMove.Instance.moveJoys;
        Assert.Equal(new Vector2(360, 640), (Vector2)joystick.transform.parent.position);
        Assert.Equal(1, joystick.TouchedAxis.x, 4);
        // Thirty frames are enough for the player to face +x and move more than 2 units.
        Host.Frames(30);
        Assert.True(player.transform.forward.x > 0.98f);
        Assert.True(Vector3.Distance(start, player.transform.position) > 2);

        // Releasing the touch hides the joystick's parent and zeroes the axis.
        Host.Release();
        Assert.False(joystick.transform.parent.gameObject.activeSelf);
        Assert.Equal(0, joystick.TouchedAxis.magnitude);
    }

    [Fact]
    public void LeaderAndFollowerGatherFreeSheep()
    {
        GamePlay round = World.Round();
        Host.Frames(20);
        MoveController player = round.Player;
        int size = player.Size;
        Vector3 far = round.cameraMove.f;
        AIMove sheep = round.triggerSheeps[0];

        // Putting a free sheep on the player's checkCollider counts as a contact on the next
        // frame. The sheep joins the flock, leaves triggerSheeps, plays the grab clip and spawns
        // the LevelUp effect.
        sheep.transform.position = player.checkCollider.transform.position;
        Host.Frames(1);
        Assert.Equal(size + 1, player.Size);
        Assert.Same(player, sheep.leader);
        Assert.DoesNotContain(sheep, round.triggerSheeps);
        Assert.Equal("grab", SoundManager.Instance.audioSource.clip.name);
        Assert.True(GameObject.Find("LevelUp(Clone)"));
        // The camera's target height grows by offset times the new size, so each added sheep moves
        // the target up by offset.y.
        Assert.Equal((far + round.cameraMove.offset * player.Size).y, round.cameraMove.f.y, 4);
        Assert.Equal(player.Size.ToString(), player.locationIndicator.txtNum.text);
        Host.Frames(30);
        Assert.True(Vector3.Distance(sheep.transform.position, sheep.followNode.transform.position) < 0.5f);

        // The grabbed sheep has left the list, so index 0 is now another free sheep. Placing it on
        // a follower shows that touching a follower also grabs for the leader.
        AIMove other = round.triggerSheeps[0];
        other.transform.position = sheep.transform.position;
        Host.Frames(1);
        Assert.Same(player, other.leader);
    }

    [Fact]
    public void BiggerFlockStealsAtMostOneFollowerPerTenthOfASecond()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player, ai = round.AIPlayers[0];
        // Six sheep for the player and one for the AI put the player at rank 1.
        for (int i = 0; i < 6; i++) round.CreateSheep(player.transform.position, player);
        round.CreateSheep(ai.transform.position, ai);
        Assert.Equal(1, player.rank);
        Host.Frames(10);
        AIMove first = ai.ais[0], second = ai.ais[1];
        int aiSize = ai.Size;

        first.transform.position = player.checkCollider.transform.position;
        Host.Frames(1);
        Assert.Same(player, first.leader);
        Assert.Equal(aiSize - 1, ai.Size);

        // A second contact only one frame after the first steal is refused, and the follower stays
        // with the AI.
        second.transform.position = player.checkCollider.transform.position;
        Host.Frames(1);
        Assert.Same(ai, second.leader);

        Host.Frames(10);
        // After ten more frames the same follower is taken, this time by touching one of the
        // player's followers rather than the checkCollider.
        second.transform.position = player.ais[0].transform.position;
        Host.Frames(1);
        Assert.Same(player, second.leader);
        Assert.Equal(aiSize - 2, ai.Size);
    }

    [Fact]
    public void TouchingALeaderWithNoFollowersKnocksItOut()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player, ai = round.AIPlayers[0];
        // With its followers stripped, the AI has nothing to give up, so the contact knocks it out
        // instead of stealing. The first leader knocked out takes rank 8, and the winner grows by
        // one.
        World.Strip(ai);
        round.CreateSheep(player.transform.position, player);
        int size = player.Size;

        ai.transform.position = player.checkCollider.transform.position;
        Host.Frames(1);
        Assert.False(ai.gameObject.activeSelf);
        Assert.Equal(player.name, ai.killedName);
        Assert.Equal(8, ai.rank);
        Assert.Equal(size + 1, player.Size);
        Assert.Equal("1", World.Text("txtKillNum"));
        Assert.Equal(ai.name, World.Text("txtKillName"));
        Assert.False(ai.locationIndicator.gameObject.activeSelf);
    }

    [Fact]
    public void AIFleesFromABiggerLeaderAndHuntsASmallerOne()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player, hunter = round.AIPlayers[0], prey = round.AIPlayers[1];
        // Ten sheep make the hunter bigger than the player. It starts 5 units to the player's +x
        // and the prey 5 units to the -x, so after 12 frames the hunter is chasing and the prey is
        // running.
        for (int i = 0; i < 10; i++) round.CreateSheep(hunter.transform.position, hunter);
        hunter.transform.position = player.transform.position + new Vector3(5, 0, 0);
        prey.transform.position = player.transform.position + new Vector3(-5, 0, 0);

        Host.Frames(12);
        Assert.Equal(PlayerState.FindPlayer, hunter.playerState);
        Assert.Equal(PlayerState.RunState, prey.playerState);
        float gap = Vector3.Distance(hunter.transform.position, player.transform.position);
        float away = Vector3.Distance(prey.transform.position, hunter.transform.position);
        Host.Frames(30);
        Assert.True(Vector3.Distance(hunter.transform.position, player.transform.position) < gap - 1);
        Assert.True(Vector3.Distance(prey.transform.position, hunter.transform.position) > away);

        // Chased on, the prey keeps each route for its random delay and does not replan every frame.
        var headings = new System.Collections.Generic.HashSet<float>();
        // For 280 frames the hunter is kept 5 units to the prey's +x. Only the last 10 frames' yaw
        // angles are collected, and at most two distinct headings show that the prey keeps a route
        // for a while.
        for (int i = 0; i < 280; i++)
        {
            hunter.transform.position = prey.transform.position + new Vector3(5, 0, 0);
            Host.Frames(1);
            if (i >= 270) headings.Add(prey.transform.localEulerAngles.y);
        }
        Assert.Equal(PlayerState.RunState, prey.playerState);
        Assert.True(headings.Count <= 2);
    }

    [Fact]
    public void FreeSheepFillTheMapUpToTheCapAndWander()
    {
        GamePlay round = World.Round();
        Host.Frames(150);
        Assert.Equal(round.triggerSheeps.Count, round.sheepNum);
        // The asserted window runs from three below maxSheepNum up to maxSheepNum plus one less
        // than the number of spawn points. Every counted sheep must still be free.
        Assert.InRange(round.sheepNum, round.maxSheepNum - 3, round.maxSheepNum + round.SpawnSheeps.Length - 1);
        Assert.All(round.triggerSheeps, s => Assert.Equal(AIState.Free, s.AiState));

        var seen = round.triggerSheeps.ToDictionary(s => s, s => s.transform.position);
        Host.Frames(130);
        // Over the next 130 frames at least one sheep that is still free has moved more than half
        // a unit.
        Assert.Contains(seen, p => p.Key.AiState == AIState.Free && Vector3.Distance(p.Key.transform.position, p.Value) > 0.5f);
    }

    [Fact]
    public void KnockedOutPlayerSeesTheLosePanel()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player, ai = round.AIPlayers[0];

        // The player is placed on the AI's checkCollider. The lose panel, rank #8, reward +0, a
        // time scale of 0 and disabled touch input all follow on the next frame.
        player.transform.position = ai.checkCollider.transform.position;
        Host.Frames(1);
        Assert.True(round.overView.lose.activeSelf);
        Assert.False(round.overView.win.activeSelf);
        Assert.Equal("#8", World.Text("txtRank"));
        Assert.Equal("You were knocked out by " + ai.name, World.Text("txtDes"));
        Assert.Equal("+0", World.Text("txtReward"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(TouchMove.Instance.enabled);
    }

    [Fact]
    public void LastOneStandingWinsSavesProgressAndReturnsToTheMenu()
    {
        // A saved score of 50 is written after the prefs are cleared and before the menu loads.
        GamePlay round = World.Round(() => Game.SetScore(50));
        MoveController player = round.Player;
        round.CreateSheep(player.transform.position, player);
        // Each AI is stripped and then absorbed one per frame, so AIPlayers[6], the last one
        // knocked out, ends up in the 2nd row with its die mark shown.
        foreach (MoveController ai in round.AIPlayers)
        {
            World.Strip(ai);
            ai.transform.position = player.checkCollider.transform.position;
            Host.Frames(1);
        }

        Assert.True(round.overView.win.activeSelf);
        OverArgsView[] rows = round.overView.overArgsViews;
        Assert.Equal(player.name, rows[0].txtName.text);
        Assert.Equal("1st", rows[0].txtRank.text);
        Assert.Equal(new[] { "2nd", "3rd", "4th" }, rows.Skip(1).Take(3).Select(r => r.txtRank.text));
        Assert.Equal(round.AIPlayers[6].name, rows[1].txtName.text);
        Assert.True(rows[1].imgDie.gameObject.activeSelf);
        Assert.Equal("15", rows[0].txtScore.text);
        Assert.Equal(1, Game.GetCurrentLevel());
        Assert.Equal(10, Game.GetScore());
        Assert.Equal(15, Game.GetBestNum());

        Host.Click("btnPlay");
        // Right after the click the overView object still exists, and the menu appears only after
        // two more frames.
        Assert.True(round.overView);
        Host.Frames(2);
        Assert.Equal("Lv.1", World.Text("txtLevel"));
        Assert.Equal("BEST : 15", World.Text("txtBestScore"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraFadesOnlyAnObstructionBetweenItAndThePlayerAndBacksOffAsTheFlockGrows()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player;
        Transform camera = round.cameraMove.transform;
        MeshMaterial wall = Object.FindObjectsOfType<MeshMaterial>()[0];
        MeshRenderer renderer = wall.GetComponent<MeshRenderer>();

        // A wall midway between the camera and the player turns Transparent. Moved 4 units behind
        // the camera, out of that line, it turns back to Mobile.
        wall.transform.position = (player.transform.position + camera.position) / 2;
        Host.Frames(2);
        Assert.Equal("Transparent", renderer.material.name);
        wall.transform.position = camera.position + (camera.position - player.transform.position).normalized * 4;
        Host.Frames(2);
        Assert.Equal("Mobile", renderer.material.name);

        float distance = Vector3.Distance(camera.position, player.transform.position);
        // Five more followers and 120 frames must pull the camera more than 1 unit farther from
        // the player.
        for (int i = 0; i < 5; i++) round.CreateSheep(player.transform.position, player);
        Host.Frames(120);
        Assert.True(Vector3.Distance(camera.position, player.transform.position) > distance + 1);
    }

    [Fact]
    public void AIIndicatorShowsNameAndSizeOnlyWhileOnScreen()
    {
        GamePlay round = World.Round();
        MoveController player = round.Player, ai = round.AIPlayers[0];
        // After the first frame, the AI's indicator content is hidden while the player's is shown.
        Host.Frames(1);
        Assert.False(ai.locationIndicator.content.activeSelf);
        Assert.True(player.locationIndicator.content.activeSelf);

        // Moving the AI to 3 units off the player on both x and z brings it on screen, so its
        // indicator shows its name and size.
        ai.transform.position = player.transform.position + new Vector3(3, 0, 3);
        Host.Frames(2);
        Assert.True(ai.locationIndicator.content.activeSelf);
        Assert.Equal(ai.name, ai.locationIndicator.txtName.text);
        Assert.Equal(ai.Size.ToString(), ai.locationIndicator.txtNum.text);
    }

    [Fact]
    public void FollowNodeIsTheFirstFreeOneElseAnyOfTheLastFifteen()
    {
        AIWaypointsContainer container = World.Round().Player.followNodes;
        List<FollowNode> nodes = container.followNodes;
        // With every node taken except index 3, GetNode returns that node.
        nodes.ForEach(n => n.isOccupy = true);
        nodes[3].isOccupy = false;
        Assert.Same(nodes[3], container.GetNode());

        nodes[3].isOccupy = true;
        // With every node taken, 400 seeded draws must cover exactly the last fifteen nodes and no
        // others.
        var picked = Enumerable.Range(0, 400).Select(_ => container.GetNode()).ToHashSet();
        Assert.Equal(nodes.Skip(nodes.Count - 15).ToHashSet(), picked);
    }
}
