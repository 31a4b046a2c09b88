// Stand-in for the BO engine's entry point: com.quavanex.corefoundation.BOEngineInterfaces.ProcessManager (the engine singleton: the stream renderer class it reads definitions with, new user contexts).
namespace com.quavanex.corefoundation.BOEngineInterfaces
{
    public class ProcessManager
    {
        private static readonly ProcessManager _manager = new ProcessManager();
        private string _renderer;

        public static ProcessManager getProcessManager() { return _manager; }

        // The class (public no-arg ctor, a BOInputStreamRenderer) that opens the process definitions.
        public virtual void setInputStreamRenderer(string iClassName) { _renderer = iClassName; }

        public virtual BOProcessContext getProcessUserContext() { return new BOProcessContext(_renderer); }
    }
}
