// Stand-in for the host's message handler library: message definitions and the wrapper that puts
// them into the host's message output. Here the output is standard output, one line a message;
// no dialog is shown.
using System;
using System.Collections.Generic;
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.Common.MessageHandler
{
    public enum Severity { Informational, Error }

    public enum DialogFormat { Log, MessageBox }

    public class BaseMessage
    {
        private readonly List<string> m_Parameters = new List<string>();

        public BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; private set; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }

        public void AddParameter(string parameter)
        {
            m_Parameters.Add(parameter);
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}.{3} #{4} {5} {6}{7}", Severity, ModuleName, MainModuleNumber,
                SubModuleNumber, MessageCode, GetType().Name, DialogFormat,
                m_Parameters.Count > 0 ? ": " + string.Join("; ", m_Parameters) : "");
        }
    }
}

namespace torneTec.Common.MessageHandler.MessageWrapper
{
    public interface IContext : IDisposable
    {
    }

    public interface IMessageWrapper : IDisposable
    {
        object Submit(BaseMessage msg);
        IContext CreateLazyContext(BaseMessage msg);
    }

    /// <summary>
    /// Writes each message as one line on standard output; a message submitted while a group is
    /// open is indented below the group's own line.
    /// </summary>
    public class MessageWrapper : IMessageWrapper
    {
        private int m_Depth;

        public MessageWrapper(int mainModule, int subModule, string moduleName)
        {
        }

        public object Submit(BaseMessage msg)
        {
            Console.WriteLine(new string(' ', 2 * m_Depth) + msg);
            return null;
        }

        public IContext CreateLazyContext(BaseMessage msg)
        {
            Submit(msg);
            m_Depth++;
            return new Group(this);
        }

        public void Dispose()
        {
            Console.Out.Flush();
        }

        private class Group : IContext
        {
            private MessageWrapper m_Wrapper;

            public Group(MessageWrapper wrapper)
            {
                m_Wrapper = wrapper;
            }

            public void Dispose()
            {
                if (m_Wrapper != null)
                    m_Wrapper.m_Depth--;
                m_Wrapper = null;
            }
        }
    }
}
