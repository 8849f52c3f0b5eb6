using System.Linq;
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

    private static rotation_manager Gear(float x, float y)
    {
        return Object.FindObjectsOfType<rotation_manager>().Single(g => g.CompareTag("in_circle") && g.transform.position.x == x && g.transform.position.y == y);
    }

    private static rotation_manager Brother(rotation_manager gear)
    {
        return Object.FindObjectsOfType<rotation_manager>().Single(g => g.brother == gear.gameObject);
    }

    [Fact]
    public void GearTrainTurns()
    {
        scene world = Play("wait 1");
        Assert.Equal(61.2, Gear(0, 0).transform.rotation.eulerAngles.z, 1);
        world.Command("click 0 0");
        rotation_manager added = Gear(3, 0);
        Assert.Equal(-10 * 4 / 2f, added.rpm, 3);
        Assert.Equal(added.rpm, Brother(added).rpm);
        Assert.Equal(10, Brother(Gear(0, 0)).rpm);
    }
}
