/*
 * Tests the save and game-data layer through PersonSystem and GlobalSystem. The first read creates
 * Person.xml or Properties.xml in the test's own folder, and later reads take what is on disk, so
 * an edit to that file shows through. The tests cover levels and stars, money by type, props,
 * tasks and their rewards, and stamina. They also check the data for levels 1 to 30 and find that
 * an unknown level 31 gives empty answers. Each expected number is a starting value of the
 * templates, because EngineTest gives every test a fresh folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// PersonSystem and GlobalSystem keep no static state: every call reparses the file under
// Host.PersistentDataPath, and Resources.Load<TextAsset> rereads the bundled template, so each
// test starts from the templates in its own fresh folder.
public class DataTests : EngineTest
{
    /// <summary>
    /// Rereads the whole task list on each call, so the result shows the save as it is now; Single
    /// throws when the id is missing or appears twice.
    /// </summary>
    static Task TaskById(string id)
    {
        return PersonSystem.LoadTask().Single(t => t.id == id);
    }

    [Fact]
    public void FirstReadCopiesTheTemplatesAndLaterReadsKeepTheSavedFiles()
    {
        string person = Path.Combine(SaveFolder, "Person.xml");
        string global = Path.Combine(SaveFolder, "Properties.xml");

        // This first call is what creates Person.xml, as the next assert shows.
        Assert.False(PersonSystem.ifLoginBefore());
        Assert.True(File.Exists(person));
        PersonSystem.SetLoginState();
        Assert.True(PersonSystem.ifLoginBefore());
        Assert.Contains("LoginBefore=\"1\"", File.ReadAllText(person));

        // LoadSteps likewise creates Properties.xml; 25 is level 1's step count in the template.
        Assert.Equal(25, GlobalSystem.LoadSteps(1));
        Assert.True(File.Exists(global));
        // Reading 7 after the edit shows that the game reads the copy in the save folder, not the
        // bundled template.
        File.WriteAllText(global, File.ReadAllText(global).Replace("steps=\"25\"", "steps=\"7\""));
        Assert.Equal(7, GlobalSystem.LoadSteps(1));
    }

    [Fact]
    public void SetLevelsRaisesStarsOnlyAndUnlocksTheNextLevel()
    {
        Assert.False(PersonSystem.LoadLevels()[1].UnLock);

        PersonSystem.SetLevels("1", 2);
        // Two then one leaves two: a lower star count never replaces a higher one.
        PersonSystem.SetLevels("1", 1);
        List<Level> levels = PersonSystem.LoadLevels();
        Assert.Equal(2, levels[0].StarNum);
        Assert.True(levels[1].UnLock);
        // Only the following level unlocks; level 3 stays locked.
        Assert.False(levels[2].UnLock);

        PersonSystem.SetLevels("1", 3);
        Assert.Equal(3, PersonSystem.LoadLevels()[0].StarNum);
        // Level 1's three stars are the only stars, and it is the one passed level.
        Assert.Equal(3, PersonSystem.GetStars());
        Assert.Equal(1, PersonSystem.GetPassedLevelNum());
    }

    [Fact]
    public void MoneyIsAddedAndSpentPerType()
    {
        Assert.Equal(3000, PersonSystem.LoadMoney(Tags.YINBI));
        PersonSystem.SetMoney(Tags.YINBI, 500);
        // Amounts are signed: 3000 + 500 − 1200 gives 2300, and gold is untouched.
        PersonSystem.SetMoney(Tags.YINBI, -1200);

        Assert.Equal(2300, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal(30, PersonSystem.LoadMoney(Tags.JINBI));
        // A money type with no entry reads as 0.
        Assert.Equal(0, PersonSystem.LoadMoney(9));
    }

    [Fact]
    public void SetPropsAddsAndUsePropTakesOne()
    {
        Assert.Equal(2, PersonSystem.LoadOneProps(Prop.PropTypes.BOOM).PropNums);
        PersonSystem.SetProps(Prop.PropTypes.BOOM, 3);
        // 2 + 3 − 1 gives 4, and ADDSTEPS keeps its 2.
        PersonSystem.UseProp(Prop.PropTypes.BOOM);

        Assert.Equal(4, PersonSystem.LoadOneProps(Prop.PropTypes.BOOM).PropNums);
        Assert.Equal(2, PersonSystem.LoadOneProps(Prop.PropTypes.ADDSTEPS).PropNums);
    }

    [Fact]
    public void TaskLoadsItsRewardsThenIsFinishedAndCollected()
    {
        Task task = TaskById("2");
        Assert.Equal(10, task.aim);
        Assert.Equal(0, PersonSystem.GetFinishedTasksNum());

        PersonSystem.SetTaskFinished("2");
        Assert.True(TaskById("2").isFinish);
        Assert.False(TaskById("2").isGet);
        Assert.Equal(1, PersonSystem.GetFinishedTasksNum());

        // Collecting as Test.GetTaskRewardResponse does: mark it, then pay each reward.
        PersonSystem.SetTaskGET("2");
        // Uses the task loaded before collecting, since its reward list does not change.
        foreach (Reward r in task.rewardData)
        {
            if (r.rewardType == (int)Tags.RewardType.Props) PersonSystem.SetProps(r.prop.PropType, r.count);
            else PersonSystem.SetMoney(r.prop.Money, r.count);
        }
        Assert.True(TaskById("2").isGet);
        // A collected task no longer counts as finished-but-not-collected.
        Assert.Equal(0, PersonSystem.GetFinishedTasksNum());
        // 2 → 5 bombs and 30 → 40 gold, so task 2 pays three bombs and 10 gold, and no silver.
        Assert.Equal(5, PersonSystem.LoadOneProps(Prop.PropTypes.BOOM).PropNums);
        Assert.Equal(40, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(3000, PersonSystem.LoadMoney(Tags.YINBI));
    }

    [Fact]
    public void PowerIsWrittenAndReadBack()
    {
        Assert.Equal(30, PersonSystem.LoadPower().Num);

        // LastExit is stored and read back as the same text; the residue values come back as
        // floats.
        PersonSystem.SetPower(new Power { Num = 12, LastExit = "2026-12-13 08:30:00", residueMins = 2, residueSecs = 15.5f });
        Power power = PersonSystem.LoadPower();

        Assert.Equal(12, power.Num);
        Assert.Equal("2026-12-13 08:30:00", power.LastExit);
        Assert.Equal(2f, power.residueMins);
        Assert.Equal(15.5f, power.residueSecs);
    }

    [Fact]
    public void LevelGivesItsAimsStarScoresAndStepsAndAnUnknownLevelGivesEmptyAnswers()
    {
        List<Aim> aims = GlobalSystem.LoadAimInfo(3);
        Assert.Equal(new[] { Ball.FRUIT_TYPE.PURPLE, Ball.FRUIT_TYPE.RED }, aims.Select(a => a.aimType));
        Assert.Equal(new[] { 5, 5 }, aims.Select(a => a.aimNums));
        Assert.All(aims, a => Assert.Equal(1250, a.aimScore));
        Assert.Equal(new[] { 1250, 3200, 3850 }, GlobalSystem.LoadStarScores(3));
        Assert.Equal(25, GlobalSystem.LoadSteps(3));

        // Level 31 lies past the 30 levels in the data, so each loader gives its empty answer.
        Assert.Empty(GlobalSystem.LoadAimInfo(31));
        Assert.Equal(new[] { 0, 0, 0 }, GlobalSystem.LoadStarScores(31));
        Assert.Equal(0, GlobalSystem.LoadSteps(31));
    }

    [Fact]
    public void AddPowerPropsAreJustTheFoods()
    {
        List<Prop> foods = GlobalSystem.LoadAddPowerProps();

        // Of the six base props, only the three power foods come back, in this order with 5, 10
        // and 30 power.
        Assert.Equal(6, GlobalSystem.LoadGlobalBaseProps().Count);
        Assert.Equal(new[] { Prop.PropTypes.XPOWER, Prop.PropTypes.XXPOWER, Prop.PropTypes.XXXPOWER }, foods.Select(p => p.PropType));
        Assert.Equal(new[] { 5, 10, 30 }, foods.Select(p => p.AddPower));
    }

    [Fact]
    public void EveryLevelOneToThirtyHasAimsRisingStarScoresAndSteps()
    {
        IEnumerable<string> ids = Enumerable.Range(1, 30).Select(i => i.ToString());
        // Global levels are matched by ID and save levels by Name, both "1" to "30" in order.
        Assert.Equal(ids, GlobalSystem.LoadGlobalLevels().Select(l => l.ID));
        Assert.Equal(ids, PersonSystem.LoadLevels().Select(l => l.Name));

        for (int level = 1; level <= 30; level++)
        {
            List<Aim> aims = GlobalSystem.LoadAimInfo(level);
            Assert.NotEmpty(aims);
            Assert.All(aims, a => Assert.True(a.aimNums > 0, "level " + level));
            int[] stars = GlobalSystem.LoadStarScores(level);
            // The three star thresholds must rise strictly, and the first must be above zero.
            Assert.True(0 < stars[0] && stars[0] < stars[1] && stars[1] < stars[2], "level " + level);
            Assert.True(GlobalSystem.LoadSteps(level) > 0, "level " + level);
        }
    }

    [Fact]
    public void SavePropsAreAddressedByTypeAndPricedFromTheStore()
    {
        // SetProps and UseProp match a save prop by id, the loaders by type.
        List<Prop> props = PersonSystem.LoadProps();

        // One save prop for each PropTypes value below NUM; each ID is its type's number as text.
        Assert.Equal((int)Prop.PropTypes.NUM, props.Count);
        Assert.All(props, p => Assert.Equal(((int)p.PropType).ToString(), p.ID));
        Assert.All(props, p => Assert.True(p.Price > 0 && p.Describe != "", p.Name));
    }

    [Fact]
    public void EveryTaskCanBeReachedAndPaysSomethingTheSaveHolds()
    {
        List<Task> tasks = PersonSystem.LoadTask();

        Assert.NotEmpty(tasks);
        foreach (Task t in tasks)
        {
            // Test.GetLevelPassedTaskResponse finishes type 1 on passed levels, type 2 on stars.
            int most = t.taskType == (int)Tags.TaskType.Level ? 30 : t.taskType == (int)Tags.TaskType.Star ? 90 : 0;
            Assert.True(t.aim > 0 && t.aim <= most, t.name);
            Assert.NotEmpty(t.rewardData);
            // A prop reward must name a real prop type, and a money reward a type from YINBI to
            // RMB; every count must be positive.
            Assert.All(t.rewardData, r => Assert.True(r.count > 0 && (r.rewardType == (int)Tags.RewardType.Props
                ? r.prop.PropType < Prop.PropTypes.NUM
                : r.rewardType == (int)Tags.RewardType.Money && r.prop.Money >= Tags.YINBI && r.prop.Money <= Tags.RMB), t.name));
        }
    }
}
