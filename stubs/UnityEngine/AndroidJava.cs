// Stands in for Unity's Android bridge: the game never makes these objects here (GameManger.InitPlatform is empty).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) => throw new NotSupportedException("No Android runtime.");
        public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException("No Android runtime.");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        internal AndroidJavaClass() { }
    }
}
