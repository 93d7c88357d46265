/// <summary>
/// 客户端Socket（单例）。游戏里没有通过它收发消息的地方，所以不连接服务器（Tags.SERVER_IP）。
/// </summary>
public class ClientSocket {

    private static ClientSocket _Instance;

    /// <summary>
    /// Creates the instance on the first call, and every later call returns that same object.
    /// </summary>
    public static ClientSocket GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new ClientSocket();
        }
        return _Instance;
    }
}
