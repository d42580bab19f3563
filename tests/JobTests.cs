using System.Linq;
using Xunit;

[Collection("Scene")]
public class JobTests
{
    readonly SceneFixture scene;

    public JobTests(SceneFixture scene)
    {
        this.scene = scene;
        scene.NewGame();
    }

    [Fact]
    public void MineButtonAddsOreOfTheSelectedMetal()
    {
        scene.Click(SceneFixture.Worker(WorkerType.miner) + "/Action");
        scene.Click(SceneFixture.Worker(WorkerType.miner) + "/Action");

        Assert.Equal(2, Inventory.Instance[0, ItemType.Ore, -1, 0]);
        scene.Click("UI/Menu/Inventory");
        Assert.Contains("Copper ore x 2", scene.Screen());
    }
}
