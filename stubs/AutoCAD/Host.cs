// Stands in for AutoCAD itself: loads the plug-in whose path is the first argument, as NETLOAD
// does, makes the ribbon and runs a command line on standard input.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;

namespace AutoCAD
{
    static class Host
    {
        static void Main(string[] args)
        {
            Type[] types = Assembly.LoadFrom(args[0]).GetTypes();
            foreach (Type type in types.Where(t => typeof(IExtensionApplication).IsAssignableFrom(t)))
            {
                Try(((IExtensionApplication)Activator.CreateInstance(type)).Initialize);
            }
            Try(Application.RaiseIdle);
            RibbonServices.RibbonPaletteSet = new RibbonPaletteSet();

            Document document = Application.DocumentManager.MdiActiveDocument;
            while (true)
            {
                Try(Application.RaiseIdle);
                string command = document.Input.Count > 0 ? document.Input.Dequeue() : Console.ReadLine();
                if (command == null)
                {
                    // This returns without calling Terminate, which AutoCAD calls on extension
                    // applications at shutdown.
                    return;
                }
                command = command.Trim();
                if (command.Length == 0)
                {
                    continue;
                }

                MethodInfo method = types.SelectMany(t => t.GetMethods()).FirstOrDefault(m =>
                    m.GetCustomAttributes<CommandMethodAttribute>().Any(a =>
                        string.Equals(a.GlobalName, command, StringComparison.OrdinalIgnoreCase)));
                if (method == null)
                {
                    Console.WriteLine("Unknown command \"" + command + "\".");
                }
                else
                {
                    // A non-static command method gets a new instance on every call here, whereas
                    // AutoCAD makes one instance per document and reuses it.
                    Try(() => method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null));
                }
                Console.WriteLine("Ribbon tabs: " + string.Join(", ",
                    RibbonServices.RibbonPaletteSet.RibbonControl.Tabs.Select(t => t.Title + " [" + t.Id + "]")));
            }
        }

        static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
