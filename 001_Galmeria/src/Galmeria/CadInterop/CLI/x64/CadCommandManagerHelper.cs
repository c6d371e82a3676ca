/*
 * Binds a command description to the executor so the command can later run through a parameterless
 * Invoke call. The session variant passes only the command. The modal variant first looks up the
 * current document and requires it to be non-null. It then wraps the document in a cookie that
 * goes to the executor along with the command.
 */
#nullable disable


using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class SessionCadCommandManagerHelper
    {
        private CadCommandDescription m_command;
        private CadCommandExecutor m_executor;

        public SessionCadCommandManagerHelper(CadCommandDescription command, CadCommandExecutor executor)
        {
            m_command = command;
            m_executor = executor;
        }

        public void Invoke()
        {
            m_executor.ExecuteSessionCadCommand(m_command);
        }
    }

    internal sealed class ModalCadCommandManagerHelper
    {
        private CadCommandDescription m_command;
        private DocManagerInternal m_docManager;
        private CadCommandExecutor m_executor;

        public ModalCadCommandManagerHelper(CadCommandDescription command, DocManagerInternal docManager, CadCommandExecutor executor)
        {
            m_command = command;
            m_docManager = docManager;
            m_executor = executor;
        }

        public void Invoke()
        {
            CadDocument currentDocument = m_docManager.CurrentDocument();
            // A null current document throws here, before any cookie is built, so the executor
            // never gets a modal command without a document.
            Guard.ThrowIf.Variable.IsNull(currentDocument, "currentDocument");
            CadDocumentCookie cookie = new CadDocumentCookie(currentDocument, true);
            m_executor.ExecuteModalCadCommand(m_command, cookie);
        }
    }
}
