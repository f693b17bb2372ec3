/*
 * Gives each derived type one shared instance, created on the first read of Instance, which
 * Initialize can replace with a prebuilt object and Reset can clear so the next read creates a new
 * one.
 */
namespace GalraNix.Entity
{
    /// <summary>
     /// Represents singleton pattern class.
     /// T: singleton object's type;
     /// </summary>
    public abstract class Singleton<T> where T : class, new()
    {
         #region Static Members
         private static readonly object s_lock = new object();
         private static T s_Instance;

         /// <summary>
         /// 用于单件类获取对象实例
         /// </summary>
         public static T Instance
         {
             get
             {
                 // Double-checked locking: the outer check skips the lock once an instance exists,
                 // and the inner check keeps two threads that both saw null from each creating
                 // one.
                 if (s_Instance == null)
                 {
                     lock (s_lock)
                     {
                         if (s_Instance == null)
                         {
                             s_Instance = new T();
                         }
                     }
                 }
                 return s_Instance;
             }
         }
         #endregion

         #region 静态方法
         public static void Initialize(T instance)
         {
             s_Instance = instance;
         }

         public static void Reset()
         {
             s_Instance = null;
         }
         #endregion
     }
}
