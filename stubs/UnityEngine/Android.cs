// Stands in for the Unity engine: AndroidJavaClass and AndroidJavaObject. There is no Java side: objects
// record the class they name, calls do nothing and reads answer default values.
namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        public string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public void CallStatic(string methodName, params object[] args) { }
        public FieldType GetStatic<FieldType>(string fieldName) => default;
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
