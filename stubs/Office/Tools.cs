// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Excel) and for the way Excel loads a VSTO add-in.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        internal Factory() { }

        public RibbonFactory GetRibbonFactory() { return ribbonFactory; }
    }

    public abstract class AddInBase : Component
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected internal virtual void Initialize() { }
        protected internal virtual void FinishInitialization() { }
        protected internal virtual IRibbonExtension[] CreateRibbonObjects() { return new IRibbonExtension[0]; }
        protected internal virtual object RequestComAddInAutomationService() { return null; }

        protected virtual void OnStartup()
        {
            if (Startup != null)
                Startup(this, EventArgs.Empty);
        }

        protected internal virtual void OnShutdown()
        {
            if (Shutdown != null)
                Shutdown(this, EventArgs.Empty);
        }

        /// <summary>The host's object for the cookie, e.g. the Excel Application.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)serviceProvider.GetService(type);
        }
    }

    /// <summary>
    /// Loads an add-in the way Excel and the VSTO runtime do: creates the factory over the Application, the add-in
    /// (its constructor takes the ApplicationFactory and an IServiceProvider), runs Initialize, creates its ribbons,
    /// asks for its automation object, runs its start-up (Startup event) and raises the ribbons' Load events.
    /// Globals.Factory of an add-in can be set once, so an add-in type loads once per AppDomain.
    /// </summary>
    public sealed class AddInRuntime
    {
        private AddInRuntime() { }

        public AddInBase AddIn { get; private set; }
        public IRibbonExtension[] Ribbons { get; private set; }

        /// <summary>What the add-in's RequestComAddInAutomationService returned (Office: COMAddIn.Object).</summary>
        public object AutomationObject { get; private set; }

        public static AddInRuntime Load(Type addInType, Microsoft.Office.Interop.Excel.Application application)
        {
            var services = new ServiceContainer();
            services.AddService(typeof(Microsoft.Office.Interop.Excel.Application), application);
            var runtime = new AddInRuntime();
            runtime.AddIn = (AddInBase)Activator.CreateInstance(addInType, new Excel.ApplicationFactory(), services);
            runtime.AddIn.Initialize();
            runtime.Ribbons = runtime.AddIn.CreateRibbonObjects();
            runtime.AutomationObject = runtime.AddIn.RequestComAddInAutomationService();
            runtime.AddIn.FinishInitialization();
            foreach (RibbonBase ribbon in runtime.Ribbons.OfType<RibbonBase>())
            {
                ribbon.OnLoad();
            }
            return runtime;
        }

        /// <summary>Runs the add-in's shutdown (Shutdown event), as when Excel closes.</summary>
        public void Unload()
        {
            AddIn.OnShutdown();
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory : Factory
    {
        internal ApplicationFactory() { }
    }
}
