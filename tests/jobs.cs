/*
 * Plays scenes through text commands and checks the gears, counter, buttons, camera and arrow
 * afterwards. Play builds a fresh scene, which destroys everything left by earlier tests, then
 * runs each command in order. The helpers find components through the global object list by exact
 * position or by tag: Gear picks the inner circle at a point, and Brother the outer circle tied to
 * it. Expected numbers follow from 0.02 s frames, so a root at 10 rpm turns 1.2 degrees a frame.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class jobs
{
    private static scene Play(params string[] commands)
    {
        var world = new scene();
        foreach (string command in commands)
        {
            world.Command(command);
        }
        return world;
    }

    private static T[] At<T>(float x, float y) where T : Component
    {
        // Exact float equality works here because tested positions are sums of values such as 3,
        // 1, 4.5 and -2.5, which floats hold exactly.
        return Object.FindObjectsOfType<T>().Where(c => c.transform.position.x == x && c.transform.position.y == y).ToArray();
    }

    private static rotation_manager Gear(float x, float y)
    {
        // Outer circles sit at the same point and also carry a rotation_manager, so the tag picks
        // the inner one.
        return At<rotation_manager>(x, y).Single(g => g.CompareTag("in_circle"));
    }

    private static rotation_manager Brother(rotation_manager gear)
    {
        return Object.FindObjectsOfType<rotation_manager>().Single(g => g.brother == gear.gameObject);
    }

    private static Color AddCircle(float x, float y)
    {
        return At<circle_manager>(x, y).Single().GetComponent<SpriteRenderer>().color;
    }

    private static int Gears()
    {
        // The inactive template is not found, so only gears in play are counted.
        return Object.FindObjectsOfType<rotation_manager>().Count(g => g.CompareTag("in_circle"));
    }

    private static string Counter()
    {
        return Object.FindObjectsOfType<TextMeshProUGUI>().Single().text;
    }

    [Fact]
    public void GearTrainTurns()
    {
        scene world = Play("wait 1");
        // 61.2 is 51 frames, one from the constructor and 50 from wait 1, of 1.2 degrees each at
        // 10 rpm.
        Assert.Equal(61.2, Gear(0, 0).transform.rotation.eulerAngles.z, 1);
        world.Command("click 0 0");
        rotation_manager added = Gear(3, 0);
        // A gear driven by the root's outer circle of size 4 with an inner size of 2: -(10 × 4 /
        // 2) = -20 rpm.
        Assert.Equal(-10 * 4 / 2f, added.rpm, 3);
        Assert.Equal(added.rpm, Brother(added).rpm);
        Assert.Equal(10, Brother(Gear(0, 0)).rpm);
    }

    [Fact]
    public void CounterShowsTheTurns()
    {
        Play("wait 1");
        // 61.2 degrees over 360 is 0.17 turns.
        Assert.Equal("rotaciones:0.17", Counter());
    }

    [Fact]
    public void SpeedButtonsChangeTheRootRpm()
    {
        // One raise takes the root from 10 to 15 rpm and the added gear to -15 × 4 / 2 = -30; two
        // lowers then give 5 and -10.
        scene world = Play("click 0 0", "click 1 -3");
        Assert.Equal(15, Gear(0, 0).rpm);
        Assert.Equal(-30, Gear(3, 0).rpm);
        world.Command("click -1 -3");
        world.Command("click -1 -3");
        Assert.Equal(5, Gear(0, 0).rpm);
        Assert.Equal(-10, Gear(3, 0).rpm);
    }

    [Fact]
    public void SizeButtonsResizeTheirGear()
    {
        // The size+ button of the gear at (3, 0) sits at its cloned offset (1, -2.5); one click
        // grows the gear from 2 to 2.1.
        scene world = Play("click 0 0", "click 4 -2.5");
        rotation_manager added = Gear(3, 0);
        Assert.Equal(2.1, added.transform.localScale.x, 3);
        Assert.Equal(-10 * 4 / 2.1, added.rpm, 3);
        world.Command("click 2 -2.5");
        world.Command("click 2 -2.5");
        // Two lowers from 2.1, at 0.1 each, give 1.9.
        Assert.Equal(1.9, added.transform.localScale.x, 3);
        Assert.Equal(-10 * 4 / 1.9, added.rpm, 3);
    }

    [Fact]
    public void AddCirclesAddMeshedGears()
    {
        var gold = new Color(1, 215 / 255f, 0);
        scene world = Play("click 0 0");
        Assert.Equal(Color.white, AddCircle(0, 0));
        Assert.Equal(gold, AddCircle(3, 0));
        // Click 3 0 adds the gear at (6, 0), click 6 0 adds the one at (9, 0), and the two root
        // clicks add the gears above and to the left of the root.
        world.Command("click 3 0");
        Assert.Equal(gold, AddCircle(0, 0));
        world.Command("click 6 0");
        world.Command("click 0 0");
        world.Command("click 0 0");
        GameObject rootOuter = Brother(Gear(0, 0)).gameObject;
        Assert.All(new[] { Gear(3, 0), Gear(0, 4.5f), Gear(-3, 0) }, g => Assert.Same(rootOuter, g.previous_Conected));
        Assert.Same(Brother(Gear(6, 0)).gameObject, Gear(9, 0).previous_Conected);
    }

    [Fact]
    public void KeysMoveTheCamera()
    {
        // Each 0.5 s is 25 frames of 0.2 units, so x gets 5 + 5 - 2 - 2 = 6, y the same, and "D
        // 1x" is rejected without moving.
        scene world = Play("D 0.5", "RightArrow 0.5", "W 0.5", "UpArrow 0.5", "A 0.2", "LeftArrow 0.2", "S 0.2", "DownArrow 0.2", "D 1x");
        Assert.Equal(6, world.camera.transform.position.x, 3);
        Assert.Equal(6, world.camera.transform.position.y, 3);
    }

    [Fact]
    public void ArrowPointsToTheCentreFromAfar()
    {
        scene world = Play("wait 0.1");
        SpriteRenderer sprite = world.arrow.GetComponent<SpriteRenderer>();
        Assert.False(sprite.enabled);
        // D 2 holds D for 100 frames, about 20 units to the right.
        world.Command("D 2");
        Assert.True(sprite.enabled);
        Assert.Equal(90, world.arrow.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(17, world.arrow.transform.position.x, 2);
    }

    [Fact]
    public void EscapeQuits()
    {
        // A zero-length key press still runs one frame.
        Assert.True(Play("Escape").quit);
    }

    [Fact]
    public void RootAddCircleRefusesAFourthGearAndTurnsGrey()
    {
        // The fourth click is refused: 4 counts the root plus three added gears.
        Play("click 0 0", "click 0 0", "click 0 0", "click 0 0");
        Assert.Equal(4, Gears());
        Assert.Equal(Color.grey, AddCircle(0, 0));
    }

    [Fact]
    public void AddedGearCircleAddsOnlyOnce()
    {
        // These are the root, the gear at (3, 0) and one gear from it; the second click on (3, 0)
        // adds nothing.
        Play("click 0 0", "click 3 0", "click 3 0");
        Assert.Equal(3, Gears());
        Assert.Equal(Color.grey, AddCircle(3, 0));
    }

    [Fact]
    public void CameraStopsAtItsBounds()
    {
        // D 4 and W 5 would go 40 and 50 units; the ranges leave room for one 0.2 step past 35 and
        // 40.
        scene world = Play("D 4", "W 5");
        Assert.InRange(world.camera.transform.position.x, 35, 35.21f);
        Assert.InRange(world.camera.transform.position.y, 40, 40.21f);
    }

    [Fact]
    public void CounterCountsPastAWholeTurnAndBackwards()
    {
        // 351 frames of 1.2 degrees make 421.2 degrees, or 1.17 turns.
        Play("wait 7");
        Assert.Equal("rotaciones:1.17", Counter());
        // A new scene replaces the old one, so Counter finds a single text. Four lowers bring the
        // root to -10 rpm, and the click frames cancel out (+0.6, 0, -0.6, -1.2 after the
        // constructor's +1.2). 425 frames of -1.2 degrees are then 510 degrees, shown as 1.42.
        Play("click -1 -3", "click -1 -3", "click -1 -3", "click -1 -3", "wait 8.5");
        Assert.Equal("rotaciones:1.42", Counter());
    }
}
