/*
 * Simulates a server for mail and tasks inside one persistent Test instance. Start fills five
 * sample mails, loads tasks from PersonSystem and counts rewards not yet claimed. Each request
 * method changes the local lists first. It then starts a coroutine that yields a zero-second wait
 * and calls the matching response, which refreshes the UI or PersonSystem. Level passes mark tasks
 * finished against the passed-level and star totals. Reward claims grant props or money and
 * recount the unclaimed rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Test : MonoBehaviour {

    //邮件数据
    List<Email> emaildatas = new List<Email>();

    //任务数据
    List<Task> taskdatas = new List<Task>();

    //单例模式
    private static Test _Instance;
    public bool DontDestroyOnLoad = true;//场景切换的时候保证不被销毁。
    public static Test Instance
    {
        get
        {
            return _Instance;
        }
    }
    void Awake()
    {
        if (_Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _Instance = this;
            if (DontDestroyOnLoad) DontDestroyOnLoad(this);
        }
    }



    //test
    private string showMessage = string.Empty;

    Socket serverSocket;

    /// <summary>
    /// One receive buffer of 1024 bytes is shared by every ReceiveMessage call, so each Receive
    /// reads at most this many bytes.
    /// </summary>
    byte[] resultBytes = new byte[1024];

    public ClientSocket clientSocket;

    int myPort = 8885;

    void Start () {

        Email email = new Email();
        email.id = "0";
        email.title = "这是个测试1";
        email.info = "这是个测试1";
        email.gift = "BOOM";
        email.giftnums = 10;
        email.time = System.DateTime.Now.ToString();
        email.isRead = false;
        emaildatas.Add(email);
        Email email1 = new Email();
        email1.id = "1";
        email1.title = "这是个测试2";
        email1.info = "这是个测试2";
        email1.gift = "BOOM";
        email1.giftnums = 10;
        email1.time = System.DateTime.Now.ToString();
        email1.isRead = false;
        emaildatas.Add(email1);
        Email email2 = new Email();
        email2.id = "2";
        email2.title = "这是个测试3";
        email2.info = "这是个测试3";
        email2.gift = "BOOM";
        email2.giftnums = 10;
        email2.time = System.DateTime.Now.ToString();
        email2.isRead = false;
        emaildatas.Add(email2);
        Email email3 = new Email();
        email3.id = "3";
        email3.title = "这是个测试4";
        email3.info = "这是个测试4";
        email3.gift = "BOOM";
        email3.giftnums = 10;
        email3.time = System.DateTime.Now.ToString();
        email3.isRead = false;
        emaildatas.Add(email3);
        Email email4 = new Email();
        email4.id = "4";
        email4.title = "这是个测试5";
        email4.info = "这是个测试5";
        email4.gift = "BOOM";
        email4.giftnums = 10;
        email4.time = System.DateTime.Now.ToString();
        email4.isRead = false;
        emaildatas.Add(email4);

        taskdatas = PersonSystem.LoadTask();

        // Counting here reflects the saved task state before any level is passed this session.
        GetTaskRewardNotGet();
        clientSocket = ClientSocket.GetInstance();
    }
    void ListenClientConnect()
    {
        while(true)
        {
            Socket clientSocket = serverSocket.Accept();
            // Accept blocks until a client connects, and each client is sent an ASCII greeting.
            clientSocket.Send(Encoding.ASCII.GetBytes("Server say Hello"));
            Thread thread = new Thread(ReceiveMessage);
        }
    }
    void ReceiveMessage(object clientSocket)
    {
        Debug.Log("进入ReceiveMessage");
        // The client arrives as object, the shape a parameterized thread start passes in. Chunks
        // are appended to showMessage until Receive throws, and then the socket is shut down and
        // closed.
        Socket mClientSocket = (Socket)clientSocket;
        while(true)
        {
            try
            {
                int receiveNumber = mClientSocket.Receive(resultBytes);
                // Only the first receiveNumber bytes are decoded, so bytes left in the shared
                // buffer from earlier reads are ignored.
                string message = Encoding.ASCII.GetString(resultBytes, 0, receiveNumber);
                showMessage += "\n" + message;
                Debug.Log(message);
            }
            catch (System.Exception ex)
            {
                mClientSocket.Shutdown(SocketShutdown.Both);
                mClientSocket.Close();
                break;
            }
        }

    }
    public List<Task> GetTaskData()
    {
        return taskdatas;
    }
    public List<Email> GetEmaildata()
    {
        return emaildatas;
    }
    public void ReadEmailRequest(string id)
    {
        Debug.Log("阅读邮件请求");
        //以下为模拟，不写数据库
        ReadEmail(id);
        // The response runs after the coroutine yields once, when the mail is already marked read,
        // so the refreshed list shows it as read.
        StartCoroutine(IReadEmail());
    }
    IEnumerator IReadEmail()
    {
        yield return new WaitForSeconds(0f);
        ReadEmailResponse();
    }
    private void ReadEmail(string id)
    {
        // Marks every mail with a matching id. An unknown id changes nothing.
        for (int i = 0; i < emaildatas.Count; i++)
        {
            if (id == emaildatas[i].id)
            {
                emaildatas[i].isRead = true;
            }
        }
    }
    public void ReadEmailResponse()
    {
        Debug.Log("阅读邮件相应");
        UIEmail.Instance.Show(GetEmaildata());
    }


    public void GetLevelPassedRequest(string levelname,int starNum)
    {
        Debug.Log("关卡过关，发送相关信息到服务器");
        StartCoroutine(IGetLevelPassed(levelname,starNum));
    }
    IEnumerator IGetLevelPassed(string levelname,int starNum)
    {
        yield return new WaitForSeconds(0f);
        SetLevelPassed(levelname, starNum);
        // The response changes and returns the same list object, so this assignment leaves
        // taskdatas on that list.
        taskdatas = GetLevelPassedTaskResponse();
    }

    public void SetLevelPassed(string levelname, int starNum)
    {
        PersonSystem.SetLevels(levelname, starNum);
    }
    public List<Task> GetLevelPassedTaskResponse()
    {
        // tasks refers to the same list as taskdatas, so isFinish changes land in the cached list
        // directly.
        List<Task> tasks = taskdatas;
        int passedLevelNum = PersonSystem.GetPassedLevelNum();
        int starNum = PersonSystem.GetStars();
        for (int i = 0; i < tasks.Count; i++)
        {
            // Type 2 compares the total star count with aim, and type 1 compares the passed-level
            // count. An aim of 0 never completes. For example, aim 3 with 5 stars finishes a type
            // 2 task. Other types are left as they are.
            switch(tasks[i].taskType)
            {
                case 2:
                    if (starNum >= tasks[i].aim && tasks[i].aim != 0)
                    {
                        Debug.Log("过关id" + tasks[i].id );
                        PersonSystem.SetTaskFinished(tasks[i].id);
                        tasks[i].isFinish = true;
                    }
                    break;
                case 1:
                    if (passedLevelNum >= tasks[i].aim && tasks[i].aim != 0)
                    {
                        Debug.Log("过关id" + tasks[i].id );
                        PersonSystem.SetTaskFinished(tasks[i].id);
                        tasks[i].isFinish = true;                        
                    }
                    break;
                default:break;
            }
        }
        GetTaskRewardNotGet();
        return tasks;
    }


    //获取未领取的任务奖励的个数
    public int TaskRewardNotGet;
    public void GetTaskRewardNotGet()
    {
        // Counts tasks that are finished but not claimed. For example, three finished tasks with
        // one claimed give 2.
        TaskRewardNotGet = 0;
        for(int i = 0;i<taskdatas.Count;i++)
        {
            if (taskdatas[i].isFinish && !taskdatas[i].isGet)
                TaskRewardNotGet++;
        }
    }

    public void GetTaskRewardRequest(string id, List<Reward> rewardData)
    {
        Debug.Log("任务奖励领取请求");
        //以下为模拟，不写数据库
        GetTaskReward(id);
        StartCoroutine(IGetTaskReward(id, rewardData));
    }
    private void GetTaskReward(string id)
    {
        // Stops at the first matching id, unlike ReadEmail, which scans the whole list.
        for(int i = 0;i<taskdatas.Count;i++)
        {
            if(id == taskdatas[i].id)
            {
                taskdatas[i].isGet = true;
                break;
            }
        }
    }
    IEnumerator IGetTaskReward(string id, List<Reward> rewardData)
    {
        yield return new WaitForSeconds(0f);
        GetTaskRewardResponse(id, rewardData);

    }
    public void GetTaskRewardResponse(string id,List<Reward> rewardData)
    {
        Debug.Log("任务奖励领取响应");
        //界面刷新
        UITask.Instance.Show(GetTaskData());
        PersonSystem.SetTaskGET(id);
        //奖励领取
        for(int i = 0;i<rewardData.Count;i++)
        {
            // Reward type 0 adds count of the given prop type, and type 1 adds money. Any other
            // type grants nothing.
            switch(rewardData[i].rewardType)
            {
                case 0:
                    PersonSystem.SetProps(rewardData[i].prop.PropType, rewardData[i].count);
                    break;
                case 1:
                    PersonSystem.SetMoney(rewardData[i].prop.Money, rewardData[i].count);
                    break;
            }
        }
        DataCache.Instance.ShowText("已获得奖励", false);
        // Runs IniPersonMess as a coroutine owned by LevelsControl's instance rather than this
        // component.
        LevelsControl.Instance.StartCoroutine(LevelsControl.Instance.IniPersonMess());
        // Recounts after the claim so TaskRewardNotGet matches the updated isGet flags.
        GetTaskRewardNotGet();
    }


}
