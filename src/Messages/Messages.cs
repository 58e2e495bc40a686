/*
 * Defines the six messages the SceneGenerator component submits, each a BaseMessage whose
 * constructor fixes the severity, the module identity (SceneGenerator, main module 31, submodule
 * 1), a message code and where the text appears. Codes run from 1 to 6 in declaration order, and
 * every message goes to the log except the file-not-found error, which is shown in a message box.
 */
using torneTec;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Messages;

namespace torneTec.Messages
{
    public class IDS_COMPONENT_INITIALIZED : BaseMessage
    {
        /// <summary>
        /// Takes no parameters, so the logged text comes from the message code alone;
        /// SceneGenerator.Initialize submits it before any other step.
        /// </summary>
        public IDS_COMPONENT_INITIALIZED()
            : base(torneTec.Common.MessageHandler.Severity.Informational)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 1;
            this.DialogFormat = DialogFormat.Log;
        }
    }

    public class IDS_SCENEGENERATOR_INFORMATION : BaseMessage
    {
        public IDS_SCENEGENERATOR_INFORMATION(string info)
            : base(torneTec.Common.MessageHandler.Severity.Informational)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 2;
            this.DialogFormat = DialogFormat.Log;
            // The caller's text becomes this message's only parameter.
            this.AddParameter(info);
        }
    }
    public class IDS_SCENEGENERATOR_ERROR : BaseMessage
    {
        public IDS_SCENEGENERATOR_ERROR(string error)
            : base(torneTec.Common.MessageHandler.Severity.Error)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.Log;
            // PluginManager passes the full DLL path followed by " doen´t exist" here, so the log
            // names the missing file.
            this.AddParameter(error);
        }
    }

    public class IDS_FILE_NOT_FOUND : BaseMessage
    {
        public IDS_FILE_NOT_FOUND()
            : base(torneTec.Common.MessageHandler.Severity.Informational)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 4;
            this.DialogFormat = DialogFormat.Log;
        }
    }

    public class IDS_FILE_NOT_FOUND_ERROR : BaseMessage
    {
        public IDS_FILE_NOT_FOUND_ERROR()
            : base(torneTec.Common.MessageHandler.Severity.Error)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 5;
            // Code 5 is an Error shown in a message box, unlike the informational code 4 above;
            // CreateScene submits it when the road network file does not exist.
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }

    public class IDS_SCENECREATION_STARTED : BaseMessage
    {
        public IDS_SCENECREATION_STARTED()
            : base(torneTec.Common.MessageHandler.Severity.Informational)
        {
            this.ModuleName = "SceneGenerator";
            this.MainModuleNumber = 31;
            this.SubModuleNumber = 1;
            this.MessageCode = 6;
            this.DialogFormat = DialogFormat.Log;
        }
    }

}
