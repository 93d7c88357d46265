/// <summary>
/// Holds only constants, enums and two mutable statics, yet derives from MonoBehaviour; members are
/// reached through the type, never an instance.
/// </summary>
public class Tags : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 血战服务器IP
    /// </summary>
    public const string SERVER_IP = "192.168.1.7";
    /// <summary>
    /// 血战服务器端口
    /// </summary>
    public const int SERVER_PORT = 8888;
    /// <summary>
    /// 连接服务器超时时间(ms)
    /// </summary>
    public const int CONNECT_TIME_OUT = 5000;
    /// <summary>
    /// 屏幕宽
    /// </summary>
    public const float SCREEN_WIDTH = 0.5f;
    /// <summary>
    /// 屏幕高
    /// </summary>
    public const float SCREEN_HEIGHT = 0.06f;
    /// <summary>
    /// 瞄准线长度
    /// </summary>
    public const float AIMLINE_LENGTH = 2f;
    /// <summary>
    /// 触屏区域
    /// </summary>
    public const string TOUCHAREA = "TouchArea";
    public const float TOUCHAREA_UP = 0.78f;
    /// <summary>
    /// 就绪球每次的步数增加值
    /// </summary>
    public const int STEPS_ADD_AROUNDLAUNCHBALLS = 5;
    /// <summary>
    /// 就绪球将会增加的数量
    /// </summary>
    public const int NUMS_ADD_AROUNDLAUNCHBALLS = 5;
    //*********************************************************************************************************
    //* GAME_GAMING UI
    /// <summary>
    /// 小球节点
    /// </summary>
    public const string BALL = "Balls";
    /// <summary>
    /// 发射球父节点
    /// </summary>
    public const string LAUNCHBALL = "LaunchBall";
    /// <summary>
    /// 就绪球节点
    /// </summary>
    public const string AROUNDBALLS = "AroundBall";
    /// <summary>
    /// 间隔距离
    /// </summary>
    public const float JIANGE = 1.15f;
    /// <summary>
    /// 中心
    /// </summary>
    public const string CENTER = "Center";
    /// <summary>
    /// Y轴上的中心位置
    /// </summary>
    public const float CENTER_POSITION_Y = 0.5f;
    public const string CENTER_RIGHT = "Center_right";
    public const string CENTER_RIGHT_TOP = "Center_right_top";
    public const string CENTER_RIGHT_MIDDLE = "Center_right_middle";
    public const string CENTER_LEFT = "Center_left";
    public const string CENTER_LEFT_TOP = "Center_left_top";
    public const string CENTER_LEFT_MIDDEL = "Center_left_middle";
    public const string TRIGGER = "Trigger";
    /// <summary>
    /// 右侧
    /// </summary>
    public const string RIGHT = "right";
    /// <summary>
    /// 右上侧
    /// </summary>
    public const string RIGHT_TOP = "right_top";
    /// <summary>
    /// 右中侧
    /// </summary>
    public const string RIGHT_MIDDLE = "right_middle";
    /// <summary>
    /// 左侧
    /// </summary>
    public const string LEFT = "left";
    /// <summary>
    /// 左上侧
    /// </summary>
    public const string LEFT_TOP = "left_top";
    /// <summary>
    /// 左中侧
    /// </summary>
    public const string LEFT_MIDDEL = "left_middle";
    public const string SCENCE_GAME_Endless = "Game_Endless";
    public const string ROB_POINTS_SCENE = "Game_RobPoint";
    public const string BOUNCYNESS = "Physics Materials/Bouncyness";
    public const string BALL_PREFAB = "Prefabs/RedBall";
    public const string BOOM = "Sprites/Props/BOOMS";
    public const string CHANGE = "Sprites/Props/CHANGES";
    public const string MAIN_CAMERA = "Main Camera";
    public const string LAUNCH = "Launch";
    /// <summary>
    /// UI对象
    /// </summary>
    public const string GAMEMANAGER = "GameManager";
    public const int SORTINT_IN_LAYER_FALLBALL = -8;
    public const int LAYERID_FALLBALLS = -8;
    public const int LAYERID_BAGPROPS = 12;
    public const int UI_LASTSHOW = 10;
    public const int LENGTH = 4;
    /// <summary>
    /// 预准备的发射球个数
    /// </summary>
    public const int PREPARED_LAUNCHBALLS = 3;
    /// <summary>
    /// 总动画
    /// </summary>
    public const string ReadyForLaunch = "Launch";
    public enum AniLaunchBall
    {
        In,
        Move1,
        Move2,
        Up
    }

    /// <summary>
    /// 填写xml地址
    /// </summary>
    public const string XML_FULL_NAME_PROPERTIES_DATAPATH = "/Resources/Person.xml";
    /// <summary>
    /// Appended straight to Application.persistentDataPath, which has no trailing slash, giving a
    /// doubled separator before the file name.
    /// </summary>
    public const string XML_FULL_NAME_PROPERTIES_PERSISTENEDATAPATH = "//Person.xml";
    /// <summary>
    /// Resources.Load name with no extension; it must match the template asset bundled for
    /// first-run creation.
    /// </summary>
    public const string XML_PERSON_RESOURCES = "Person";
    /// <summary>
    /// 玩家节点
    /// </summary>
    public const string XML_LEVEL_NODE = "/root/levels/level";

    /// <summary>
    /// 关卡Item预制体路径
    /// </summary>
    public const string PAGE_ITEM_PREFAB = "Prefabs/Levels/PageItem";
    /// <summary>
    /// 关卡预制体路径
    /// </summary>
    public const string LEVEL_PREFAB = "Prefabs/Levels/Level";
    /// <summary>
    /// 关卡已解锁精灵图
    /// </summary>
    public const string LEVEL_UNLOCKED = "Sprites/UnLocked";
    /// <summary>
    /// 关卡未解锁精灵图
    /// </summary>
    public const string LEVEL_LOCKED = "Sprites/Locked";

    /// <summary>
    /// 道具节点
    /// </summary>
    public const string XML_PROPS_NODE = "/root/Props/Prop";
    /// <summary>
    /// Props reuse "id" and "type"; SetProps and UseProp match on id while the loaders match on
    /// type, so both attributes must hold the same number per prop.
    /// </summary>
    public const string XML_PROPS_ID = "id";
    public const string XML_PROPS_PROPTYPE = "type";
    public const string XML_PROPS_NAME = "name";
    public const string XML_PROPS_NUMS = "num";
    #region 玩家类
    /// <summary>
    /// 玩家任务节点
    /// </summary>
    public const string XML_PERSON_TASK_NODE = "/root/Tasks/Task";
    /// <summary>
    /// 玩家属性ID
    /// </summary>
    public const string XML_PERSON_TASK_ID = "id";
    /// <summary>
    /// 玩家任务名称
    /// </summary>
    public const string XML_PERSON_TASK_NAME = "name";
    public const string XML_PERSON_TASK_INFO = "info";
    public const string XML_PERSON_TASK_TASKTYPE = "taskType";
    public const string XML_PERSON_TASK_AIM = "aim";
    public const string XML_PERSON_TASK_ISFINISH = "isfinish";
    /// <summary>
    /// 玩家任务是否领取标志
    /// </summary>
    public const string XML_PERSON_TASK_ISGET = "isGet";
    /// <summary>
    /// 玩家任务奖励节点
    /// </summary>
    public const string XML_PERSON_TASK_REWARD_NODE = "rewardData";
    /// <summary>
    /// The reward "type" attribute selects how "proptype" is read: 0 for a prop enum value, 1 for a
    /// coin amount, matching RewardType order.
    /// </summary>
    public const string XML_PERSON_TASK_REWARD_TYPE = "type";
    public const string XML_PERSON_TASK_REWARD_PROPTYPE = "proptype";
    public const string XML_PERSON_TASK_REWARD_COUNT = "count";
    /// <summary>
    /// 玩家金币节点
    /// </summary>
    public const string XML_PERSON_MONEY_NODE = "/root/Moneys/Money";
    /// <summary>
    /// 玩家金币ID
    /// </summary>
    public const string XML_PERSON_MONEY_ID = "id";
    public const string XML_PERSON_MONEY_NAME = "name";
    public const string XML_PERSON_MONEY_NUM = "num";
    /// <summary>
    /// 银币
    /// </summary>
    public const int YINBI = 0;
    /// <summary>
    /// 金币
    /// </summary>
    public const int JINBI = 1;
    /// <summary>
    /// RMB
    /// </summary>
    public const int RMB = 2;
    /// <summary>
    /// 物品
    /// </summary>
    public const string XML_PROPS_ADDPOWER = "addpower";
    /// <summary>
    /// 玩家体力节点
    /// </summary>
    public const string XML_PERSON_POWER = "/root/Power";
    public const string XML_PERSON_POWER_NUM = "num";
    public const string XML_PERSON_POWER_LASTEXITTIME = "LastExit";
    public const string XML_PERSON_POWER_RESIDUCEMINS = "residueMins";
    public const string XML_PERSON_POWER_RESIDUESECS = "residueSecs";
    /// <summary>
    /// These XPaths are absolute from /root, so the save's root element must be named root or every
    /// query returns an empty list.
    /// </summary>
    public const string XML_PERSON_FIRSTLOGIN = "/root/FirstLogin";
    public const string XML_PERSON_LOGINBEFORE = "LoginBefore";
    /// <summary>
    /// 播放广告次数
    /// </summary>
    public const int PLAYADS_PERCE_TIMES = 5;
    /// <summary>
    /// 玩家设置
    /// </summary>
    public const string XML_PERSON_SHOWADS = "/root/ShowAds";
    public const string XML_PERSON_SHOWADS_VALUES = "value";
    public const string XML_PERSON_REMOVEADS_PAY = "pay";
    /// <summary>
    /// 获取金币
    /// </summary>
    public const int GETJINBIPERCESHOWADS = 50;
    public const string XML_TRPAY_USERID = "payee@mail.example";
    #endregion
    /// <summary>
    /// 外部Global文件加载地址
    /// </summary>
    public const string XML_FULL_NAME_DATAPATH = "/Resources/Properties.xml";
    /// <summary>
    /// Same doubled-separator join as the person file path when combined with persistentDataPath.
    /// </summary>
    public const string XML_FULL_NAME_PERSISTENTDATAPATH = "//Properties.xml";
    /// <summary>
    /// Global文档在Resources文件的名字
    /// </summary>
    public const string XML_GLOBAL_RESOURCES = "Properties";
    /// <summary>
    /// 体力上限
    /// </summary>
    public const int PHYSICALPOWER_LIMIT = 30;
    /// <summary>
    /// 体力恢复为4点
    /// </summary>
    public const int PHYSICALPOWER_ADDONE = 4;
    /// <summary>
    /// 体力每次消费为5点数
    /// </summary>
    public const int PHYSICALPOWER_NEED = 5;
    /// <summary>
    /// 无尽模式
    /// </summary>
    public const int LEVEL_GAME_ENDLESS = -99;
    /// <summary>
    /// 抢分模式
    /// </summary>
    public const int LEVEL_GAME_ROBPOINT = -98;
    /// <summary>
    /// 每场比赛会获得的银币
    /// </summary>
    public const int LEVEL_REWARD_BASE_YINBI_NUMS = 1000;

    /// <summary>
    /// 关卡节点
    /// </summary>
    public const string XML_GLOBAL_LEVEL_AIM_NODE = "/root/levels/level";
    /// <summary>
    /// 关卡属性值ID
    /// </summary>
    public const string XML_GLOBAL_LEVEL_ID = "id";
    /// <summary>
    /// 关卡属性值目标类型
    /// </summary>
    public const string XML_GLOBAL_LEVEL_AIM_AIMTYPE = "aimType";
    /// <summary>
    /// 关卡属性值目标个数
    /// </summary>
    public const string XML_GLOBAL_LEVEL_AIM_AIMNUMS = "aimNums";
    /// <summary>
    /// 关卡属性值目标加成值
    /// </summary>
    public const string XML_GLOBAL_LEVEL_STAR_SCORE = "starScore";
    /// <summary>
    /// 相应关卡的默认步数值
    /// </summary>
    public const string XML_GLOBAL_LEVEL_STEPS = "steps";

    /// <summary>
    /// 配置文件的基础道具根节点
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_NODE = "/root/Store/BaseProps/Prop";
    /// <summary>
    /// 基础道具属性公共ID
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_ID = "id";
    /// <summary>
    /// 基础道具属性公共类型
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_TYPE = "type";
    /// <summary>
    /// 基础道具属性公共名字
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_NAME = "name";
    /// <summary>
    /// 基础道具属性公共个数值
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_NUM = "num";
    /// <summary>
    /// 基础道具属性公共价格
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_PRICE = "price";
    /// <summary>
    /// 基础道具属性公共价格
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_MONEY = "money";
    /// <summary>
    /// 基础道具属性公共价格(RMB)
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_RMBPRICE = "rmbprice";
    /// <summary>
    /// 基础道具属性公共介绍
    /// </summary>
    public const string XML_GLOBAL_BASEPROPS_DESCRIBE = "describe";

    /// <summary>
    /// 配置文件的道具根节点
    /// </summary>
    public const string XML_GLOBAL_PROPS_NODE = "/root/Store/Props/Prop";
    /// <summary>
    /// 道具属性ID
    /// </summary>
    public const string XML_GLOBAL_PROPS_ID = "id";
    /// <summary>
    /// 道具属性类型
    /// </summary>
    public const string XML_GLOBAL_PROPS_TYPE = "type";
    /// <summary>
    /// 道具属性名字
    /// </summary>
    public const string XML_GLOBAL_PROPS_NAME = "name";
    /// <summary>
    /// 道具属性个数值
    /// </summary>
    public const string XML_GLOBAL_PROPS_NUM = "num";
    /// <summary>
    /// 道具属性价格
    /// </summary>
    public const string XML_GLOBAL_PROPS_PRICE = "price";
    /// <summary>
    /// 道具属性价格
    /// </summary>
    public const string XML_GLOBAL_PROPS_MONEY = "money";

    /// <summary>
    /// 货币根节点
    /// </summary>
    public const string XML_GLOBAL_PAY_NODE = "/root/Store/Moneys/Money";
    public const string XML_GLOBAL_PAY_ID = "id";
    public const string XML_GLOBAL_PAY_NAME = "name";
    public const string XML_GLOBAL_PAY_NUM = "num";
    public const string XML_GLOBAL_PAY_EXTRANUM = "extranum";
    public const string XML_GLOBAL_PAY_PRICE = "price";
    public const string XML_GLOBAL_PAY_MONEY = "money";
    #region 关卡
    /// <summary>
    /// Level nodes are matched by name parsed as an integer, not by id, when stars are saved.
    /// </summary>
    public const string XML_ID = "id";
    public const string XML_NAME = "name";
    public enum YomobState
    {
        /// <summary>
        /// 获取金币
        /// </summary>
        GETJINBI,
        /// <summary>
        /// 经过多少次
        /// </summary>
        AFTERTIMES

    }
    /// <summary>
    /// Mutable static shared across scenes; it is not persisted and resets to 0 on each launch.
    /// </summary>
    public static int CHOOSED_LEVEL = 0;
    public const string XML_UNLOCK = "unlock";
    public const string XML_STAR_NUM = "starNum";
    public const string XML_NEEDPROPS = "needProps";
    public const string XML_GIFTPROPS = "giftProps";
    /// <summary>
    /// 通过游戏关节获得的分数
    /// </summary>
    public const int EVERY_GAMESTEPS_SCORE = 150;
    /// <summary>
    /// 每分所等于的人民币
    /// </summary>
    public const int PERSCORE = 88;
    #endregion
    public enum AniDir
    {
        LEFT, RIGHT
    }
    /// <summary>
    /// Values must match the numeric type attribute in the save and config files, since they are
    /// parsed straight into prop type enums.
    /// </summary>
    public enum Props
    {
        BOOM = 0,
        ADDSTEPS = 1,
        CHANGE = 2,
        XPOWER = 3,
        XXPOWER = 4,
        XXXPOWER = 5,
        /// <summary>
        /// 增加金币
        /// </summary>
        JINBI = 6
    }
    /// <summary>
    /// Order is significant: Props is 0 and Money is 1, the values LoadTask switches on.
    /// </summary>
    public enum RewardType
    {
        /// <summary>
        /// 道具
        /// </summary>
        Props,
        /// <summary>
        /// 金币
        /// </summary>
        Money
    }
    public enum TaskType
    {
        Normal,
        Level,
        Star,
        LongTime
    }
    /// <summary>
    /// 命令类型
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// 显示关卡
        /// </summary>
        SHOWCHOOSELEVEL
    }
    public enum GuideState
    {
        /// <summary>
        /// 初始
        /// </summary>
        GUIDE01,
        /// <summary>
        /// 此后
        /// </summary>
        GUIDE02,
        /// <summary>
        /// 不是已破坏块引起的下落
        /// </summary>
        GUIDE03,
        /// <summary>
        /// THIRD之后
        /// </summary>
        GUIDE04,
        /// <summary>
        /// 爆炸出现之后
        /// </summary>
        GUIDE05,
        /// <summary>
        /// 三消炸弹之后
        /// </summary>
        GUIDE06,
        /// <summary>
        /// 到达螺旋线之后
        /// </summary>
        GUIDE07,
        /// <summary>
        /// 步数减少之后
        /// </summary>
        GUIDE08,
        /// <summary>
        /// 弹出列数之后
        /// </summary>
        GUIDE09,
        /// <summary>
        /// 得分通知之后
        /// </summary>
        GUIDE10,
        /// <summary>
        /// 三星步骤标准显示之后
        /// </summary>
        GUIDE11,
        /// <summary>
        /// 快完成新手引导
        /// </summary>
        GUIDE12
    }

    /// <summary>
    /// 加载进度
    /// </summary>
    public enum LoadingProgress
    {
        /// <summary>
        /// 加载开始
        /// </summary>
        LOAD_START = 0,
        /// <summary>
        /// 加载用户数据
        /// </summary>
        LOAD_PERSONMESS = 40,
        /// <summary>
        /// 加载游戏数据
        /// </summary>
        LOAD_LEVELS = 80,
        /// <summary>
        /// 加载结束
        /// </summary>
        LOAD_END = 100
    }
    public enum InfoWindowType
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        Email,
        /// <summary>
        /// 任务
        /// </summary>
        Task
    }
    public enum OPERATION
    {
        GAME_START = 11
    }
    /// <summary>
    /// 控制消球行数
    /// </summary>
    public static int NUM_LINE = 5;
    public static float CIRCLEPROGRESS_INI_FILLAMOUNT = 0.685f;//circleProgress组件初始化时的fillAmount值
    /// <summary>
    /// 加载动画
    /// </summary>
    public const string ANIM_SHOW_BTNS = "ShowBtns";
    public const string ANIM_SHOW_BTNS_ATTRS_SHOWBTNS = "ShowBtns";
    public const string ANIM_SHOW_BTNS_ATTRS_SPEED = "Speed";
}
