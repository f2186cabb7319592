using UnityEngine;

namespace fenlarex.valdabex.tools
{
    /// <summary>
    /// 单例基类: 只有一个实例, 没有时在新物体上创建, 切换场景时保留
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            // A second instance is removed, so only the first one stays.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
