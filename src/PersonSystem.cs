/*
 * Keeps the player's save data in one XML file under Application.persistentDataPath, with static
 * getters and setters for the ads flag, first-login flag, levels, money, tasks, props and power.
 * Every getter goes through LoadXmlDoc, which on first use copies the bundled Person resource into
 * that file. Each setter loads the file itself, changes attributes on nodes found by the XPath
 * strings in Tags, and saves the whole document back. Setters therefore need the file to exist
 * already, which any earlier getter call ensures. Nothing is cached: every call reads the file
 * from disk again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

public class PersonSystem
{
    
    /// <summary>
    /// 读取玩家xml文件
    /// </summary>
    /// <returns></returns>
    public static XmlElement LoadXmlDoc()
    {
        // Returns the root of the save document and creates the save file on first use. If the
        // file exists it is parsed as is; otherwise the bundled Person TextAsset text is parsed
        // and then written out. Each call builds a fresh in-memory document, so edits made to the
        // returned element are never saved.
        XmlDocument xmdd = new XmlDocument();
        // A null resolver stops the loader from fetching external resources, such as DTDs, that
        // the file may reference.
        xmdd.XmlResolver = null;
        Debug.Log(Application.persistentDataPath);
        // Every setter repeats this same path expression, and all copies must stay identical.
        // Otherwise reads and writes would use different files.
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        if (IOUntility.isFileExists(xmlFile))
        {
            xmdd.Load(xmlFile);
        }
        else
        {
            // Resources.Load returns null when no Person asset exists in a Resources folder, and
            // reading .text then throws.
            xmdd.LoadXml(Resources.Load<TextAsset>(Tags.XML_PERSON_RESOURCES).text);
            // Writing the file here gives the setters, which call Load on the path directly, a
            // file to open.
            IOUntility.CreateFile(xmlFile, xmdd.InnerXml);
        }
        XmlElement root = xmdd.DocumentElement;
        return root;
    }

    /// <summary>
    /// 判断是否显示广告
    /// </summary>
    /// <returns></returns>
    public static bool ifShowAds()
    {
        // Visits every ShowAds node and overwrites res each time, so only the last node decides. A
        // value of "1" gives true; anything else, including a missing attribute (GetAttribute
        // returns an empty string), gives false. No node at all also gives false.
        XmlElement root = LoadXmlDoc();
        XmlNodeList showAds = root.SelectNodes(Tags.XML_PERSON_SHOWADS);
        //默认为不显示广告的
        bool res = false;
        foreach (XmlElement _showads in showAds)
        {
            if (_showads.GetAttribute(Tags.XML_PERSON_SHOWADS_VALUES) == "1")
            {
                res = true;
            }
            else
            {
                res = false;
            }
        }
        return res;
    }
    /// <summary>
    /// 获取去掉广告的金额
    /// </summary>
    /// <returns></returns>
    public static float GetRemoveAdsMoney()
    {
        // Reads the pay attribute of the last ShowAds node as a float and returns 0 when there is
        // no node. A missing pay attribute yields an empty string, which float.Parse rejects with
        // an exception.
        XmlElement root = LoadXmlDoc();
        XmlNodeList showAds = root.SelectNodes(Tags.XML_PERSON_SHOWADS);
        float res = 0;
        foreach (XmlElement _showads in showAds)
        {
            res = float.Parse(_showads.GetAttribute(Tags.XML_PERSON_REMOVEADS_PAY));
        }
        return res;
    }
    /// <summary>
    /// 去除广告
    /// </summary>
    public static void SetShowAdsState()
    {
        // Sets value="0" on every ShowAds node, so ifShowAds then reports false. It loads the file
        // directly instead of through LoadXmlDoc, so it throws if the save file has not been
        // created yet.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList showAds = root.SelectNodes(Tags.XML_PERSON_SHOWADS);
        foreach (XmlElement _showads in showAds)
        {
            _showads.SetAttribute(Tags.XML_PERSON_SHOWADS_VALUES, "0");
        }
        // Without this Save the change would live only in the discarded in-memory document.
        xmdd.Save(xmlFile);
    }

    /// <summary>
    /// 判断是否第一次登陆游戏
    /// </summary>
    /// <returns></returns>
    public static bool ifLoginBefore()
    {
        // Only "0" means not logged in before; any other value, including an absent attribute,
        // gives true. The last FirstLogin node wins, and with no node the result is false.
        XmlElement root = LoadXmlDoc();
        XmlNodeList firstLogins = root.SelectNodes(Tags.XML_PERSON_FIRSTLOGIN);
        bool res = false;
        foreach (XmlElement firstLogin in firstLogins)
        {
            if (firstLogin.GetAttribute(Tags.XML_PERSON_LOGINBEFORE) == "0")
            {
                res = false;
            }
            else
            {
                res = true;
            }
        }
        return res;
    }
    /// <summary>
    /// 设置登陆状态
    /// </summary>
    public static void SetLoginState()
    {
        // Writes LoginBefore="1" on every FirstLogin node, so later ifLoginBefore calls return
        // true. It requires the save file to exist, like the other setters.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList firstLogins = root.SelectNodes(Tags.XML_PERSON_FIRSTLOGIN);
        foreach (XmlElement firstLogin in firstLogins)
        {
            firstLogin.SetAttribute(Tags.XML_PERSON_LOGINBEFORE, "1");
        }
        xmdd.Save(xmlFile);
    }

    /// <summary>
    /// 读取关卡
    /// </summary>
    /// <returns></returns>
    public static List<Level> LoadLevels()
    {
        // Builds one Level per level node, in document order.
        XmlElement root = LoadXmlDoc();
        XmlNodeList levels = root.SelectNodes(Tags.XML_LEVEL_NODE);
        List<Level> res = new List<Level>();
        foreach (XmlElement _level in levels)
        {
            Level _temp = new Level();
            _temp.ID = _level.GetAttribute(Tags.XML_ID);
            _temp.Name = _level.GetAttribute(Tags.XML_NAME);
            // Stars are read only for unlocked levels. A locked level always reports 0 stars even
            // if it carries starNum, and an unlocked level without starNum also reports 0.
            if (_level.GetAttribute(Tags.XML_UNLOCK) == "1")
            {
                _temp.UnLock = true;
                if (_level.Attributes[Tags.XML_STAR_NUM] != null)
                {
                    // int.Parse throws on a starNum that is not an integer, such as "2.5" or an
                    // empty value.
                    _temp.StarNum = int.Parse(_level.GetAttribute(Tags.XML_STAR_NUM));
                }
                else
                {
                    _temp.StarNum = 0;
                }
            }
            else
            {
                _temp.UnLock = false;
                _temp.StarNum = 0;
            }
            res.Add(_temp);
        }
        return res;
    }
    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="StarNums"></param>
    public static void SetLevels(string name, int StarNums)
    {
        // Records a result for the level whose name equals name and unlocks the level whose name
        // is one higher. Example: SetLevels("3", 2) against a level 3 with starNum="3" keeps 3,
        // because only a higher count replaces it. A level 4 with unlock="0" becomes unlock="1".
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList levels = root.SelectNodes(Tags.XML_LEVEL_NODE);
        foreach (XmlElement _level in levels)
        {
            // Names are compared as integers, so "03" matches "3". Any level whose name is not an
            // integer makes int.Parse throw, which aborts the whole update before Save.
            if (int.Parse(_level.GetAttribute(Tags.XML_NAME)) == int.Parse(name))
            {
                // The first completion writes the count as given, even 0, and the attribute's
                // presence alone makes the level count in GetPassedLevelNum.
                if (_level.Attributes[Tags.XML_STAR_NUM] == null)
                {
                    _level.SetAttribute(Tags.XML_STAR_NUM, StarNums + "");
                }
                else
                {
                    if (int.Parse(_level.GetAttribute(Tags.XML_STAR_NUM)) < StarNums)
                    {
                        _level.SetAttribute(Tags.XML_STAR_NUM, StarNums + "");
                    }
                }
            }
            // This check is independent of the one above, so it runs on every node in the same
            // pass. Only a level still marked unlock="0" changes, and if no level is named name+1,
            // nothing is unlocked.
            if ((int.Parse(_level.GetAttribute(Tags.XML_NAME)) == int.Parse(name) + 1) && (_level.GetAttribute(Tags.XML_UNLOCK) == "0"))
            {
                _level.SetAttribute(Tags.XML_UNLOCK, "1");
            }

        }
        xmdd.Save(xmlFile);
    }

    /// <summary>
    /// 根据金币种类加载金币
    /// </summary>
    /// <param name="moneytype"></param>
    /// <returns></returns>
    public static int LoadMoney(int moneytype)
    {
        // Returns num for the Money node whose id equals moneytype; Tags defines YINBI, JINBI and
        // RMB as 0, 1 and 2. With no match the result is 0, and if ids repeat the last match wins.
        // Every node's id is parsed, so any non-integer id throws, even on a node that was not
        // asked for.
        XmlElement root = LoadXmlDoc();
        XmlNodeList moneys = root.SelectNodes(Tags.XML_PERSON_MONEY_NODE);
        int res = 0;
        foreach (XmlElement _money in moneys)
        {
            if (moneytype == int.Parse(_money.GetAttribute(Tags.XML_PERSON_MONEY_ID)))
            {
                res = int.Parse(_money.GetAttribute(Tags.XML_PERSON_MONEY_NUM));
            }
        }
        return res;
    }
    /// <summary>
    /// 设置金币
    /// 变化值在nums内
    /// </summary>
    /// <param name="nums"></param>
    public static void SetMoney(int moneytype, float nums)
    {
        // Adds nums to the stored amount instead of replacing it, so a negative nums lowers the
        // balance. Example: num="100" plus nums 50 stores "150".
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList moneys = root.SelectNodes(Tags.XML_PERSON_MONEY_NODE);
        foreach (XmlElement _money in moneys)
        {
            if (int.Parse(_money.GetAttribute(Tags.XML_PERSON_MONEY_ID)) == moneytype)
            {
                // The sum is computed as a float and turned into text by concatenating it with an
                // empty string.
                _money.SetAttribute(Tags.XML_PERSON_MONEY_NUM, (nums + int.Parse(_money.GetAttribute(Tags.XML_PERSON_MONEY_NUM))) + "");
            }
        }
        xmdd.Save(xmlFile);
    }
    /// <summary>
    /// 获取总星星数量
    /// </summary>
    /// <returns></returns>
    public static int GetStars()
    {
        // Sums starNum over every level node that has the attribute, whether or not it is
        // unlocked. Example: levels with starNum 3, 2 and none give 5.
        XmlElement root = LoadXmlDoc();
        XmlNodeList levels = root.SelectNodes(Tags.XML_LEVEL_NODE);
        int res = 0;
        foreach (XmlElement _level in levels)
        {
            if (_level.Attributes[Tags.XML_STAR_NUM] != null)
            {
                res += int.Parse(_level.GetAttribute(Tags.XML_STAR_NUM));
            }
        }
        return res;
    }
    /// <summary>
    /// 获取关卡的通过数量
    /// </summary>
    /// <returns></returns>
    public static int GetPassedLevelNum()
    {
        // A level counts as passed when it has a starNum attribute at all. SetLevels adds that
        // attribute on the first completion, even with a value of 0.
        XmlElement root = LoadXmlDoc();
        XmlNodeList levels = root.SelectNodes(Tags.XML_LEVEL_NODE);
        int res = 0;
        foreach (XmlElement _level in levels)
        {
            if (_level.Attributes[Tags.XML_STAR_NUM] != null)
            {
                res++;
            }
        }
        return res;
    }


    /// <summary>
    /// 任务个数
    /// </summary>
    /// <returns></returns>
    public static int GetFinishedTasksNum()
    {
        // Counts tasks that are finished (isfinish="1") but whose reward is unclaimed (isGet="0").
        // A task with either attribute missing is not counted. The result drops by one after
        // SetTaskGET claims a counted task.
        XmlElement root = LoadXmlDoc();
        XmlNodeList tasks = root.SelectNodes(Tags.XML_PERSON_TASK_NODE);
        int res = 0;
        foreach (XmlElement _task in tasks)
        {
            if ((_task.GetAttribute(Tags.XML_PERSON_TASK_ISFINISH) == "1") && (_task.GetAttribute(Tags.XML_PERSON_TASK_ISGET) == "0"))
            {
                res++;
            }
        }
        return res;
    }

    /// <summary>
    /// 读取任务
    /// </summary>
    /// <returns></returns>
    public static List<Task> LoadTask()
    {
        // Maps each Task node, with its reward list, to a Task object, in document order.
        XmlElement root = LoadXmlDoc();
        XmlNodeList tasks = root.SelectNodes(Tags.XML_PERSON_TASK_NODE);
        List<Task> res = new List<Task>();
        foreach (XmlElement _task in tasks)
        {
            Task _tempTask = new Task();
            _tempTask.id = _task.GetAttribute(Tags.XML_PERSON_TASK_ID);
            _tempTask.name = _task.GetAttribute(Tags.XML_PERSON_TASK_NAME);
            _tempTask.info = _task.GetAttribute(Tags.XML_PERSON_TASK_INFO);
            // taskType is required: a missing value gives an empty string and int.Parse throws.
            // aim is optional and keeps its default when absent.
            _tempTask.taskType = int.Parse(_task.GetAttribute(Tags.XML_PERSON_TASK_TASKTYPE));
            if (_task.Attributes[Tags.XML_PERSON_TASK_AIM] != null)
            {
                _tempTask.aim = int.Parse(_task.GetAttribute(Tags.XML_PERSON_TASK_AIM));
            }
            // These flags use the opposite default from GetFinishedTasksNum: anything but "0",
            // even a missing attribute, counts as true here.
            if (_task.GetAttribute(Tags.XML_PERSON_TASK_ISFINISH) == "0")
            {
                _tempTask.isFinish = false;
            }
            else
            {
                _tempTask.isFinish = true;
            }
            if (_task.GetAttribute(Tags.XML_PERSON_TASK_ISGET) == "0")
            {
                _tempTask.isGet = false;
            }
            else
            {
                _tempTask.isGet = true;
            }
            // The path has no leading slash, so it is relative and selects only rewardData
            // children of this Task.
            XmlNodeList tasksreward = _task.SelectNodes(Tags.XML_PERSON_TASK_REWARD_NODE);

            List<Reward> _tempReward = new List<Reward>();
            foreach (XmlElement _taskreward in tasksreward)
            {
                Reward _temp = new Reward();
                _temp.count = int.Parse(_taskreward.GetAttribute(Tags.XML_PERSON_TASK_REWARD_COUNT));
                _temp.rewardType = int.Parse(_taskreward.GetAttribute(Tags.XML_PERSON_TASK_REWARD_TYPE));
                _temp.prop = new Prop();
                // The proptype attribute is read for both reward kinds. Type 0 reads it as a
                // Prop.PropTypes value and type 1 reads it as an amount of money. Any other type
                // leaves prop as a fresh Prop, with only count and rewardType set on the reward.
                switch (int.Parse(_taskreward.GetAttribute(Tags.XML_PERSON_TASK_REWARD_TYPE)))
                {
                    case 0://道具
                        _temp.prop.PropType = (Prop.PropTypes)int.Parse(_taskreward.GetAttribute(Tags.XML_PERSON_TASK_REWARD_PROPTYPE));
                        break;
                    case 1://金钱
                        _temp.prop.Money = int.Parse(_taskreward.GetAttribute(Tags.XML_PERSON_TASK_REWARD_PROPTYPE));
                        break;
                    default:
                        break;

                }
                _tempReward.Add(_temp);
            }
            _tempTask.rewardData = _tempReward;
            res.Add(_tempTask);
        }
        return res;
    }
    /// <summary>
    /// 将特定ID的任务设置为已领取
    /// </summary>
    /// <param name="id"></param>
    public static void SetTaskGET(string id)
    {
        // Sets isGet="1" on every task whose id equals the argument as an exact, case-sensitive
        // string. An unknown id changes nothing, but the file is still saved.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList tasks = root.SelectNodes(Tags.XML_PERSON_TASK_NODE);
        foreach (XmlElement _task in tasks)
        {
            if (_task.GetAttribute(Tags.XML_PERSON_TASK_ID) == id)
            {
                _task.SetAttribute(Tags.XML_PERSON_TASK_ISGET, "1");
            }
        }
        xmdd.Save(xmlFile);
    }
    /// <summary>
    /// 将ID对应的任务设置为已完成状态
    /// </summary>
    /// <param name="id"></param>
    public static void SetTaskFinished(string id)
    {
        // Uses the same matching as SetTaskGET but sets isfinish="1". It leaves isGet alone, so
        // the task appears in GetFinishedTasksNum until it is claimed.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList tasks = root.SelectNodes(Tags.XML_PERSON_TASK_NODE);
        foreach (XmlElement _task in tasks)
        {
            if (_task.GetAttribute(Tags.XML_PERSON_TASK_ID) == id)
            {
                _task.SetAttribute(Tags.XML_PERSON_TASK_ISFINISH, "1");
            }
        }
        xmdd.Save(xmlFile);
    }


    /// <summary>
    /// 读取道具类型
    /// </summary>
    /// <returns></returns>
    public static List<Prop> LoadProps()
    {
        // Combines counts from the save file with price, RMB price, description and power bonus
        // taken from GlobalSystem.LoadGlobalBaseProps. Entries are joined on equal ID strings.
        XmlElement root = LoadXmlDoc();
        XmlNodeList props = root.SelectNodes(Tags.XML_PROPS_NODE);
        List<Prop> res = new List<Prop>();
        List<Prop> Gprops = GlobalSystem.LoadGlobalBaseProps();
        int po = 0;//记录数组位置
        foreach (XmlElement _prop in props)
        {
            Prop _temp = new Prop();
            _temp.ID = _prop.GetAttribute(Tags.XML_PROPS_ID);
            _temp.PropType = (Prop.PropTypes)int.Parse(_prop.GetAttribute(Tags.XML_PROPS_PROPTYPE));
            _temp.Name = _prop.GetAttribute(Tags.XML_PROPS_NAME);
            _temp.PropNums = int.Parse(_prop.GetAttribute(Tags.XML_PROPS_NUMS));
            //导入道具单价
            for (int i = 0; i < Gprops.Count; i++)
            {
                // The loop does not stop on a match, so when base IDs repeat, the last match's
                // values are kept. A prop with no matching base entry keeps Prop's defaults for
                // these four fields.
                if (_temp.ID == Gprops[i].ID)
                {
                    _temp.Price = Gprops[i].Price;
                    _temp.RMBPrice = Gprops[i].RMBPrice;
                    _temp.Describe = Gprops[i].Describe;
                    _temp.AddPower = Gprops[i].AddPower;
                }
            }
            po++;
            res.Add(_temp);
        }
        return res;
    }
    /// <summary>
    /// 读取三个道具
    /// </summary>
    /// <param name="prop1"></param>
    /// <param name="prop2"></param>
    /// <param name="prop3"></param>
    /// <returns></returns>
    public static List<Prop> LoadThreeProps(Prop.PropTypes prop1, Prop.PropTypes prop2, Prop.PropTypes prop3)
    {
        // Filters the LoadProps result by type and keeps document order. Each prop is tested once,
        // so repeated arguments such as (a, a, b) return only the a and b entries, without
        // duplicates.
        List<Prop> res = new List<Prop>();
        List<Prop> props = LoadProps();
        for (int i = 0; i < props.Count; i++)
        {
            if (props[i].PropType == prop1 || props[i].PropType == prop2 || props[i].PropType == prop3)
            {
                res.Add(props[i]);
            }
        }
        return res;
    }
    /// <summary>
    /// 读取加步数的道具
    /// </summary>
    /// <returns></returns>
    public static List<Prop> LoadAddStepProps()
    {
        // Keeps only props of type XPOWER, XXPOWER or XXXPOWER from LoadProps, in document order.
        List<Prop> res = new List<Prop>();
        List<Prop> props = LoadProps();
        for (int i = 0; i < props.Count; i++)
        {
            switch (props[i].PropType)
            {
                case Prop.PropTypes.XPOWER:
                case Prop.PropTypes.XXPOWER:
                case Prop.PropTypes.XXXPOWER:
                    res.Add(props[i]);
                    break;
                default:
                    break;
            }
        }
        return res;
    }
    /// <summary>
    /// 加载一个道具
    /// </summary>
    /// <param name="prop"></param>
    /// <returns></returns>
    public static Prop LoadOneProps(Prop.PropTypes prop)
    {
        // Takes the first prop node whose type number equals the enum value and stops there; the
        // base-price lookup also stops at its first match. If no node matches, a new Prop with
        // default fields is returned rather than null.
        XmlElement root = LoadXmlDoc();
        XmlNodeList props = root.SelectNodes(Tags.XML_PROPS_NODE);
        Prop res = new Prop();
        List<Prop> Gprops = GlobalSystem.LoadGlobalBaseProps();
        int po = 0;//记录数组位置
        foreach (XmlElement _prop in props)
        {
            if (int.Parse(_prop.GetAttribute(Tags.XML_PROPS_PROPTYPE)) == (int)prop)
            {
                res.ID = _prop.GetAttribute(Tags.XML_PROPS_ID);
                res.PropType = (Prop.PropTypes)int.Parse(_prop.GetAttribute(Tags.XML_PROPS_PROPTYPE));
                res.Name = _prop.GetAttribute(Tags.XML_PROPS_NAME);
                res.PropNums = int.Parse(_prop.GetAttribute(Tags.XML_PROPS_NUMS));
                //导入道具对象的单价
                for (int i = 0; i < Gprops.Count; i++)
                {
                    if (res.ID == Gprops[i].ID)
                    {
                        res.Price = Gprops[i].Price;
                        res.RMBPrice = Gprops[i].RMBPrice;
                        res.Describe = Gprops[i].Describe;
                        res.AddPower = Gprops[i].AddPower;
                        break;
                    }
                }
                break;
            }
        }
        return res;
    }
    /// <summary>
    /// 设置道具
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public static void SetProps(Prop.PropTypes type, int num)
    {
        // Adds num to the count of each prop node whose id attribute, read as an integer, equals
        // the enum's integer value. Example: num="2" with num 3 stores "5"; a negative num lowers
        // the count.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList props = root.SelectNodes(Tags.XML_PROPS_NODE);
        foreach (XmlElement _prop in props)
        {
            if (int.Parse(_prop.GetAttribute(Tags.XML_PROPS_ID)) == (int)type)
            {
                _prop.SetAttribute(Tags.XML_PROPS_NUMS, (int.Parse(_prop.GetAttribute(Tags.XML_PROPS_NUMS)) + num) + "");
            }
        }
        xmdd.Save(xmlFile);
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="type"></param>
    public static void UseProp(Prop.PropTypes type)
    {
        // Subtracts one from the count of each prop node matched on the id attribute, in the same
        // way as SetProps. The subtraction happens without checking the current count, so a count
        // of 0 becomes -1.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList props = root.SelectNodes(Tags.XML_PROPS_NODE);
        foreach (XmlElement _prop in props)
        {
            if (int.Parse(_prop.GetAttribute(Tags.XML_PROPS_ID)) == (int)type)
            {
                _prop.SetAttribute(Tags.XML_PROPS_NUMS, (int.Parse(_prop.GetAttribute(Tags.XML_PROPS_NUMS)) - 1) + "");
            }
        }
        xmdd.Save(xmlFile);
    }
    /// <summary>
    /// 读取体力
    /// </summary>
    /// <returns></returns>
    public static Power LoadPower()
    {
        // Reads the Power node into a Power object. num and LastExit are always read; residueMins
        // and residueSecs keep Power's defaults when absent. With several Power nodes the last one
        // wins, and with none the new Power is returned unchanged.
        XmlElement root = LoadXmlDoc();
        XmlNodeList powers = root.SelectNodes(Tags.XML_PERSON_POWER);
        Power res = new Power();
        foreach (XmlElement _power in powers)
        {
            res.Num = int.Parse(_power.GetAttribute(Tags.XML_PERSON_POWER_NUM));
            // LastExit is kept as the raw attribute string, with no parsing here.
            res.LastExit = _power.GetAttribute(Tags.XML_PERSON_POWER_LASTEXITTIME);
            if (_power.Attributes[Tags.XML_PERSON_POWER_RESIDUCEMINS] != null)
            {
                Debug.Log(_power.GetAttribute(Tags.XML_PERSON_POWER_RESIDUCEMINS));
                res.residueMins = float.Parse(_power.GetAttribute(Tags.XML_PERSON_POWER_RESIDUCEMINS));
            }
            if (_power.Attributes[Tags.XML_PERSON_POWER_RESIDUESECS] != null)
            {
                res.residueSecs = float.Parse(_power.GetAttribute(Tags.XML_PERSON_POWER_RESIDUESECS));
            }
        }
        return res;
    }
    /// <summary>
    /// 设置体力
    /// </summary>
    /// <param name="power"></param>
    public static void SetPower(Power power)
    {
        // Writes all four fields to every Power node and creates residueMins and residueSecs if
        // they are missing, so a later LoadPower finds them. Values become text by string
        // concatenation, which the parses in LoadPower read back.
        XmlDocument xmdd = new XmlDocument();
        xmdd.XmlResolver = null;
        string xmlFile = Application.persistentDataPath + Tags.XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH;
        xmdd.Load(xmlFile);
        XmlElement root = xmdd.DocumentElement;
        XmlNodeList powers = root.SelectNodes(Tags.XML_PERSON_POWER);
        foreach (XmlElement _power in powers)
        {
            _power.SetAttribute(Tags.XML_PERSON_POWER_NUM, power.Num + "");
            _power.SetAttribute(Tags.XML_PERSON_POWER_LASTEXITTIME,power.LastExit+"");
            _power.SetAttribute(Tags.XML_PERSON_POWER_RESIDUCEMINS, power.residueMins + "");
            _power.SetAttribute(Tags.XML_PERSON_POWER_RESIDUESECS, power.residueSecs + "");
        }
        xmdd.Save(xmlFile);
    }
}
