using System;
using System.Collections.Generic;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.SceneGenerator.Messages
{
    #region Message Manager
    /// <summary>
    /// Sum-up class of the entirety of all MessageManagers within MotionDesk. 
    /// Each component have to create a MessageManager which is based on the following template.
    /// </summary>
    /// <remarks>
    /// Dispose the MessageManager, if your component is uninitialized.
    /// </remarks>
    /// <example>
    /// MessageManager.Instance.Submit(new IDS_MESSAGE());
    /// </example>
    public class MessageManager : IDisposable
    {
        private const string m_ModuleName = "SceneGenerator";
        private const int m_MainModuleNumber = 31;
        private const int m_SubModuleNumber = 1;
        /// <summary>
        /// Lazily created singleton; the getter has no locking, so first access is expected on one
        /// thread.
        /// </summary>
        private static MessageManager instance;
        private IMessageWrapper m_messageWrapper;
        /// <summary>
        /// Stack so that groups close in reverse order of opening.
        /// </summary>
        private Stack<IContext> m_contextCollection = new Stack<IContext>();

        private MessageManager()
        {
            // create the messagewrapper instance
            m_messageWrapper = new MessageWrapper(m_MainModuleNumber, m_SubModuleNumber, m_ModuleName);
        }

        /// <summary>
        /// After Dispose the instance stays in the static field, and the wrapper field is not
        /// cleared, so later calls through Instance still reach the disposed wrapper.
        /// </summary>
        public void Dispose()
        {
            if (m_messageWrapper != null)
                m_messageWrapper.Dispose();

            if (m_contextCollection.Count > 0)
            {
                foreach (IContext messageGroup in m_contextCollection)
                    messageGroup.Dispose();
                m_contextCollection.Clear();
            }

        }

        // submit a message / information
        public object Submit(BaseMessage msg)
        {
            return SubmitInternal(msg);
        }

        // open a messagegroup, all following messages are added to this group 
        // until the group is closed
        public void OpenMessageGroup(BaseMessage msg)
        {
            // If there is no wrapper nothing is pushed, and a later close finds nothing to pop.
            if (m_messageWrapper != null)
                m_contextCollection.Push(m_messageWrapper.CreateLazyContext(msg));
        }

        // close the last openend group, all following messages are added after 
        // this group to the message output
        public void CloseLastMessageGroup()
        {
            // Extra close calls with no open group are ignored.
            if (m_contextCollection.Count > 0)
            {
                m_contextCollection.Pop().Dispose();
            }

        }

        // assure that only one instance is created within the component
        public static MessageManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new MessageManager();
                return instance;
            }
        }

        // submit the message depending on the severity
        private object SubmitInternal(BaseMessage msg)
        {
            // Null is returned when no wrapper exists.
            object retVal = null;

            if (m_messageWrapper != null)
            {
                retVal = m_messageWrapper.Submit(msg);
            }
            return retVal;
        }
    }
    #endregion
}
