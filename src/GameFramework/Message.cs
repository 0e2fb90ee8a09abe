/*
 * Carries a named notification with an optional sender and an untyped data payload, each instance
 * numbered in creation order.
 */
namespace GameFramework
{
    public class Message
    {
        private int id;
        private string name;
        private object sender;

        public static int MessageCount = 0;

        public Message()
        {
            // Every constructor chains here, so each instance takes the static counter's current
            // value and then increments it: the first gets 0, the next 1.
            this.id = MessageCount++;
        }

        public Message(string name) : this()
        {
            this.name = name;
        }

        public Message(string name, object sender) : this(name)
        {
            this.sender = sender;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public object Sender
        {
            get { return sender; }
        }

        public object data { get; set;}

        public override string ToString()
        {
            return "Message(id={" + id + "}, name={" + name + "}, sender={" + sender +"})";
        }
    }
}
