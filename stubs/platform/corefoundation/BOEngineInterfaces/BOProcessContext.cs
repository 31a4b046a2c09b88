// Stand-in for the BO engine's process runs: com.quavanex.corefoundation.BOEngineInterfaces.BOProcessContext (reads a definition through the stream renderer, runs its methods, service operations and forms).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;
using com.quavanex.corefoundation.BODataProviderInterfaces;
using com.quavanex.defaultkit.BOEngineImpl;
using com.quavanex.defaultkit.BOEngineImpl.type;

namespace com.quavanex.corefoundation.BOEngineInterfaces
{
    /// <summary> A definition, resource "process/&lt;process uid&gt;.xml": &lt;Process Outputs&gt; with &lt;Value Name Value|Class/&gt;
    /// (start values: a text or a new object), then the steps in order: &lt;Method Name Class Inputs Outputs/&gt;,
    /// &lt;Operation Name Service Operation Inputs Outputs/&gt; (Service: the value holding the service name) and
    /// &lt;Form Name Class Outputs&gt; with &lt;Attribute Name Value|Input/&gt;. Inputs and Outputs are comma lists of value names;
    /// a name the run has no value for is taken from the user context (putValue).
    /// The checks of a form that claims BOCheckFormItf can refuse a button's step: the call then returns null. </summary>
    public class BOProcessContext : DefaultBOUserExeContext
    {
        private const string CHECK = "com.quavanex.BOInterfaces.BODataInterfaces.BOCheckFormItf";
        private readonly string _renderer;
        private readonly Dictionary<BOuid, Run> _runs = new Dictionary<BOuid, Run>();

        private class Run
        {
            public XElement[] Steps;
            public string[] Outputs;
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            public int Current;
            public DefaultBOForm Form;
            public readonly Stack<(int, DefaultBOForm)> Shown = new Stack<(int, DefaultBOForm)>();
            public DefaultBOProcessV11 Process;
        }

        public BOProcessContext(string iRenderer) { _renderer = iRenderer; }

        /// <summary> Starts the process the uid names, at the named step (the first when null), with the parameters
        /// over the definition's values, and the current session as "Session". </summary>
        public virtual BOResult startProcess(BOuid iProcess, string iStep, java.util.Hashtable iParameters)
        {
            Run run = _runs[iProcess] = new Run { Process = new DefaultBOProcessV11(iProcess.getAsString()) };
            try
            {
                BOInputStreamRenderer renderer = (BOInputStreamRenderer)java.lang.Class.forName(_renderer).newInstance();
                java.io.InputStream input = renderer.getInputStream(new DefaultBOuid("process/" + iProcess.getAsString() + ".xml"));
                if (input == null) throw new BOException("no definition of process " + iProcess.getAsString());
                XElement root;
                using (System.IO.Stream stream = input.ToStream()) root = XElement.Load(stream);
                run.Steps = root.Elements().Where(e => e.Name != "Value").ToArray();
                run.Outputs = names(root, "Outputs");
                foreach (XElement v in root.Elements("Value"))
                    run.Values[(string)v.Attribute("Name")] = v.Attribute("Class") != null ? java.lang.Class.forName((string)v.Attribute("Class")).newInstance() : (string)v.Attribute("Value");
                for (java.util.Enumeration e = iParameters == null ? null : iParameters.keys(); e != null && e.hasMoreElements();)
                {
                    object key = e.nextElement();
                    run.Values[key.ToString()] = iParameters.get(key);
                }
                run.Values["Session"] = CATSession.getCurrentSession();
                run.Current = iStep == null ? 0 : Array.FindIndex(run.Steps, s => (string)s.Attribute("Name") == iStep);
                if (run.Current < 0) throw new BOException("no step " + iStep);
            }
            catch (Exception e) { return fail(iProcess, run, e); }
            return go(iProcess, run);
        }

        /// <summary> Next on the shown form: its check, then the frame's values and the form's Outputs (read from the
        /// form when not null) become values, and the run goes on. </summary>
        public virtual BOResult nextStep(BOuid iProcess, java.util.Hashtable iFrameValues)
        {
            Run run = _runs[iProcess];
            if (!check(run.Form, f => f.onNext())) return null;
            try
            {
                for (java.util.Enumeration e = iFrameValues == null ? null : iFrameValues.keys(); e != null && e.hasMoreElements();)
                {
                    object key = e.nextElement();
                    run.Values[key.ToString()] = iFrameValues.get(key);
                }
                foreach (string name in names(run.Steps[run.Current], "Outputs"))
                {
                    object value = run.Form.getAttributeValue(new DefaultBOuid(name));
                    if (value != null) run.Values[name] = value;
                }
            }
            catch (Exception e) { return fail(iProcess, run, e); }
            run.Shown.Push((run.Current, run.Form));
            run.Current++;
            return go(iProcess, run);
        }

        /// <summary> Previous: the form's check, then the form shown before it again. </summary>
        public virtual BOResult previousStep(BOuid iProcess)
        {
            Run run = _runs[iProcess];
            if (run.Shown.Count == 0 || !check(run.Form, f => f.onPrevious())) return null;
            (run.Current, run.Form) = run.Shown.Pop();
            return result(1, run.Form, run, null);
        }

        /// <summary> Cancel: the form's check, then the run stops (done, no outputs). </summary>
        public virtual BOResult cancelProcess(BOuid iProcess)
        {
            Run run = _runs[iProcess];
            if (!check(run.Form, f => f.onCancel())) return null;
            _runs.Remove(iProcess);
            return result(2, null, run, null);
        }

        public virtual bool isBackSupported(BOuid iProcess)
        {
            return iProcess != null && _runs.TryGetValue(iProcess, out Run run) && run.Shown.Count > 0;
        }

        public virtual bool isLastProcessStep(BOuid iProcess)
        {
            return iProcess != null && _runs.TryGetValue(iProcess, out Run run) && run.Current == run.Steps.Length - 1;
        }

        // Runs the steps from the current one up to a form (shown: status 1) or the end (status 2, the outputs that have a value).
        private BOResult go(BOuid iProcess, Run iRun)
        {
            try
            {
                for (; iRun.Current < iRun.Steps.Length; iRun.Current++)
                {
                    XElement step = iRun.Steps[iRun.Current];
                    if (step.Name == "Form")
                        return result(1, iRun.Form = form(iRun, step), iRun, null);
                    else if (step.Name == "Method")
                        method(iRun, step);
                    else if (step.Name == "Operation")
                        operation(iRun, step);
                    else
                        throw new BOException("unknown step " + step.Name);
                }
            }
            catch (Exception e) { return fail(iProcess, iRun, e); }
            _runs.Remove(iProcess);
            foreach (string name in iRun.Outputs)
                if (value(iRun, name) != null) iRun.Process.getOutputValues().put(name, value(iRun, name));
            return result(2, iRun.Process, iRun, null);
        }

        private DefaultBOForm form(Run iRun, XElement iStep)
        {
            string name = (string)iStep.Attribute("Name");
            DefaultBOForm prototype = (DefaultBOForm)Activator.CreateInstance(java.lang.Class.forName((string)iStep.Attribute("Class")).ToType(), new DefaultBOuid(name), name);
            DefaultBOForm form = (DefaultBOForm)prototype.newInstance(this, null, name);
            foreach (XElement a in iStep.Elements("Attribute"))
            {
                object v = a.Attribute("Input") != null ? value(iRun, (string)a.Attribute("Input")) : (string)a.Attribute("Value");
                if (v != null) form.setAttributeValue(this, new DefaultBOuid((string)a.Attribute("Name")), v);
            }
            return form;
        }

        private void method(Run iRun, XElement iStep)
        {
            BOMethodStdImpl method = (BOMethodStdImpl)java.lang.Class.forName((string)iStep.Attribute("Class")).newInstance();
            method.setExecutionContext(this);
            method.attachedOn(iRun.Process);
            try
            {
                method.run(inputs(iRun, iStep));
                if (method.getExceptionToThrow() != null) throw method.getExceptionToThrow();
                outputs(iRun, iStep, method.getResults());
            }
            finally { method.detached(); }
        }

        private void operation(Run iRun, XElement iStep)
        {
            string service = (string)value(iRun, (string)iStep.Attribute("Service"));
            object proxy = service == null ? null : CATServiceManager.getInstance().findService(service);
            if (proxy == null) throw new BOException("no service " + service);
            object[] args = inputs(iRun, iStep);
            MethodInfo operation = proxy.GetType().GetMethods().FirstOrDefault(m => m.Name == (string)iStep.Attribute("Operation") && m.GetParameters().Length == args.Length);
            if (operation == null) throw new BOException("no operation " + (string)iStep.Attribute("Operation") + " on service " + service);
            object status;
            try { status = operation.Invoke(proxy, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            if (status is pprgenericws.Status s && s.getStatus() != null && s.getStatus().ToLowerInvariant().Contains("failed"))
                throw new BOException(s.getStatus());
            outputs(iRun, iStep, new[] { status });
        }

        private static bool check(DefaultBOForm iForm, Func<BOCheckFormItf, bool> iCheck)
        {
            return !iForm.isInterfaceSupported(CHECK) || iCheck(iForm);
        }

        private static string[] names(XElement iElement, string iAttribute)
        {
            return ((string)iElement.Attribute(iAttribute) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        // The run's own value, else the one put into the user context (putValue, e.g. a method's credentials).
        private object value(Run iRun, string iName)
        {
            return iName == null ? null : iRun.Values.TryGetValue(iName, out object v) ? v : _values.get(iName);
        }

        private object[] inputs(Run iRun, XElement iStep) { return names(iStep, "Inputs").Select(n => value(iRun, n)).ToArray(); }

        // The i-th result goes to the i-th output name; a name without a result gets null.
        private static void outputs(Run iRun, XElement iStep, object[] iResults)
        {
            string[] outputs = names(iStep, "Outputs");
            for (int i = 0; i < outputs.Length; i++)
                iRun.Values[outputs[i]] = iResults != null && i < iResults.Length ? iResults[i] : null;
        }

        private BOResult fail(BOuid iProcess, Run iRun, Exception iError)
        {
            _runs.Remove(iProcess);
            return result(-11, null, iRun, iError.Message);
        }

        private static BOResult result(int iStatus, BOObject iOutputs, Run iRun, string iError)
        {
            XElement xml = new XElement("BOResult", new XAttribute("Status", iStatus));
            if (iRun.Steps != null && iRun.Current < iRun.Steps.Length && iRun.Steps[iRun.Current].Attribute("Name") != null)
                xml.Add(new XAttribute("Step", (string)iRun.Steps[iRun.Current].Attribute("Name")));
            if (iError != null) xml.Add(new XElement("Error", iError));
            return new BOResult(iStatus, iOutputs, xml.ToString(SaveOptions.DisableFormatting));
        }
    }
}
