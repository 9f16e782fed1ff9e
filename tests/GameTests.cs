/*
 * Drives the game through Host as a run from standard input would: load a scene, feed it frame
 * lines, then check the state the scripts leave on stub components, on Host.scene and on static
 * fields. Each test begins with Host.Load, which removes every object not kept but leaves kept
 * objects and static fields as earlier tests left them. Contacts are given as "A+B" items, and a
 * dt item makes several physics steps run in one frame, or none.
 */
using UnityEngine;
using Xunit;

// One class: the scripts share static state, so these run one after another.
public class GameTests
{
    /// <summary>
    /// Takes the earliest object of that name, as Host.Find does, so it throws for an unknown name.
    /// </summary>
    static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

    [Fact]
    public void SplashWaitsForAKeyThenStartsTheGameKeepingTheMusic()
    {
        Host.Load("0");
        // FindLast because music kept from an earlier run of scene 0 can still be in the list
        // under the same name, and Host.Find would return that older one.
        var music = GameObject.all.FindLast(g => g.name == "Music");
        Host.Frame("");
        Assert.Equal("0", Host.scene);
        Host.Frame("space");
        Assert.Equal("1", Host.scene);
        // In the stub only DontDestroyOnLoad keeps an object through Load, so the splash scene
        // must have marked the music with it.
        Assert.Contains(music, GameObject.all);
    }

    [Theory]
    [InlineData("Player1", "")]
    [InlineData("Player2", " Joystick 2")]
    public void PlayerWalksFlipsAndJumpsOnlyFromTheGround(string player, string axes)
    {
        Host.Load("1");
        Host.Frame("Jump" + axes + "=1");
        Assert.Equal(0, Get<Rigidbody2D>(player).velocity.y);
        Host.Frame("Horizontal" + axes + "=-1");
        Assert.Equal(-5, Get<Rigidbody2D>(player).velocity.x);
        Assert.True(Get<SpriteRenderer>(player).flipX);
        Host.Frame("Horizontal" + axes + "=1,Jump" + axes + "=1");
        // 5 and 8 are the maxSpeed and jumpPower that Host.Player gives both controllers.
        Assert.Equal(new Vector2(5, 8), Get<Rigidbody2D>(player).velocity);
        Assert.False(Get<SpriteRenderer>(player).flipX);
        // Sent as a message, as the game would, and after it the same axis gives no horizontal
        // speed.
        Host.Find(player).SendMessage("toggleCanMove");
        Host.Frame("Horizontal" + axes + "=1");
        Assert.Equal(0, Get<Rigidbody2D>(player).velocity.x);
    }

    [Theory]
    [InlineData("Player1", "Vertical", "joystick 1 button 0")]
    [InlineData("Player2", "Vertical Joystick 2", "joystick 2 button 0")]
    public void PlayerClimbsAndRepairsTheBox(string player, string vertical, string button)
    {
        Host.Load("1");
        Host.Frame(player + "+Box");
        Assert.Equal(0, Get<Rigidbody2D>(player).gravityScale);
        Assert.Equal(true, Get<Animator>(player).parameters["IsClimbing"]);
        Host.Frame(player + "+Box," + vertical + "=1");
        Assert.Equal(5, Get<Rigidbody2D>(player).velocity.y);
        Host.Frame(player + "+Box," + vertical + "=-1");
        Assert.Equal(-5, Get<Rigidbody2D>(player).velocity.y);
        Host.Frame(player + "+Box," + button);
        Host.Frame(player + "+Box");
        // One press while touching the box repairs by 5, the fixAmount that Host.Player sets, and
        // the box shows sprite box5.
        Assert.Equal(5, Get<BoxController>("Box").contador);
        Assert.Equal("box5", Get<SpriteRenderer>("Box").sprite.name);
        // A press in a frame without a physics step repairs once at the next step, not at none or at two.
        Host.Frame(player + "+Box,dt=0.01," + button);
        Host.Frame(player + "+Box,dt=0.04");
        // dt=0.01 runs no physics step and carries 0.01; dt=0.04 makes 0.05 and runs two steps,
        // and the count rising from 5 to 10 shows a single repair.
        Assert.Equal(10, Get<BoxController>("Box").contador);
        Host.Frame("");
        // With no contact listed, the exit message restores gravity 1 and clears IsClimbing.
        Assert.Equal(1, Get<Rigidbody2D>(player).gravityScale);
        Assert.Equal(false, Get<Animator>(player).parameters["IsClimbing"]);
    }

    [Theory]
    [InlineData("Player1", "Vertical")]
    [InlineData("Player2", "Vertical Joystick 2")]
    public void LadderMovesThePlayerUpAndDown(string player, string vertical)
    {
        Host.Load("1");
        Host.Frame(player + "+Ladder," + vertical + "=1");
        Assert.Equal(new Vector2(0, 6), Get<Rigidbody2D>(player).velocity);
        Host.Frame(player + "+Ladder," + vertical + "=-1");
        Assert.Equal(new Vector2(0, -6), Get<Rigidbody2D>(player).velocity);
    }

    [Fact]
    public void BoxRepairAndDamageStayWithinTheSprites()
    {
        Host.Load("1");
        var box = Get<BoxController>("Box");
        box.Fix(20);
        // Fix(20) from 0 stops at 14, Damage(10) gives 4 and Damage(20) stops at 0, so each change
        // is clamped to the sprites that exist.
        Assert.Equal(14, box.contador);
        Assert.Equal("box14", Get<SpriteRenderer>("Box").sprite.name);
        box.Damage(10);
        Assert.Equal(4, box.contador);
        Assert.Equal("box4", Get<SpriteRenderer>("Box").sprite.name);
        box.Damage(20);
        Assert.Equal(0, box.contador);
        Assert.Equal("box0", Get<SpriteRenderer>("Box").sprite.name);
        Host.Frame("Train+Box");
        // With the box at 0, the train's contact ends the round.
        Assert.Equal("GameOver", Host.scene);
    }

    [Fact]
    public void CountdownShowsOnTheLabelThenReleasesTheTrain()
    {
        Host.Load("1");
        Host.Frame("dt=5");
        // One 5 s frame leaves 15 on the countdown and on the label; after 20 s the train is still
        // at 12, and the next 0.5 s at speed 5 moves it 2.5 to 9.5.
        Assert.Equal(15, TimeLineController.timeLeft);
        Assert.Equal("15", Get<UnityEngine.UI.Text>("Label").text);
        Host.Frame("dt=5");
        Host.Frame("dt=5");
        Host.Frame("dt=5");
        Assert.Equal(12, Host.Find("Train").transform.position.x);
        Host.Frame("dt=0.5");
        Assert.Equal(9.5f, Host.Find("Train").transform.position.x);
    }

    [Fact]
    public void TrainOnABrokenBoxEndsTheGameAndANewRoundWaitsForTheCountdown()
    {
        Host.Load("1");
        Get<BoxController>("Box").Fix(1);
        Host.Frame("Train+Box");
        // A box repaired once survives the train's contact.
        Assert.Equal("1", Host.scene);
        Host.Load("1");
        Host.Frame("dt=20");
        // Box+Train is sorted into the same pair as Train+Box.
        Host.Frame("Box+Train");
        Assert.Equal("GameOver", Host.scene);
        Host.Frame("space");
        Assert.Equal("0", Host.scene);
        Host.Frame("space");
        Host.Frame("dt=1");
        // After a new round through the splash, one second does not move the train, so the
        // countdown started over.
        Assert.Equal(12, Host.Find("Train").transform.position.x);
    }
}
