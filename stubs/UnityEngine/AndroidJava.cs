// Stand-in for Unity's Android bridge: a billing side that always answers unpaid, quit and more-games.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)(object)new AndroidJavaObject();

        // DoBill(index, objectName) answers as the Java side would, through UnitySendMessage.
        public void CallStatic(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "DoBill": GameObject.Find((string)args[1]).SendMessage("OnBuyFail"); break;
                case "QuitGame": Engine.Quit(); break;
                case "MoreGame": Console.WriteLine("More games: not available offline."); break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
