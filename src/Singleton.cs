using System;

/// <summary>
/// One shared instance of T, made on first use. It is built through reflection so that a class with
/// a protected constructor (UserDataManager, PacketManager, SendPacket, ...) can derive from
/// Singleton of itself and still be reached as X.Instance.
/// </summary>
public class Singleton<T> where T : class
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return sInstance;
        }
    }
}
