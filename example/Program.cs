/*
 * Wires up event printing, builds and loads the scenes, then reads standard input line by line
 * until it ends. Each line runs through Commands.Run, and its output or an error is printed.
 * EventPrinter attaches one small object per public static event of a given class, holding the
 * event's name, so every raise is echoed with its formatted arguments.
 */
using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// The start: plays the engine's part for the game's scenes and reads commands from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Subscribed before Load so events raised while the first frame plays are printed too.
        EventPrinter.Subscribe(typeof(GlobalEvents));
        EventPrinter.Subscribe(typeof(GamePause));
        GameScenes.Load();
        Console.WriteLine("Scene 0 loaded. Type a command, or help.");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                string output = Commands.Run(line);
                if (output != null) Console.WriteLine(output);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException) e = e.InnerException;
                // Errors do not end the loop; the message comes from the innermost exception once
                // the reflection wrappers are removed.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary> Prints each raise of a static event with its arguments. </summary>
    class EventPrinter
    {
        readonly string name;

        EventPrinter(string name) { this.name = name; }

        void Raised() { Console.WriteLine("event " + name); }
        void Raised<T>(T arg) { Console.WriteLine("event {0} {1}", name, Commands.Format(arg)); }
        void Raised<T, K>(T arg1, K arg2) { Console.WriteLine("event {0} {1} {2}", name, Commands.Format(arg1), Commands.Format(arg2)); }

        public static void Subscribe(Type type)
        {
            foreach (var e in type.GetEvents(BindingFlags.Public | BindingFlags.Static))
            {
                // The parameter types of the delegate's Invoke decide which Raised overload is
                // used: none, one or two.
                var args = e.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).ToArray();
                var handler = typeof(EventPrinter).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                    .First(m => m.Name == "Raised" && m.GetGenericArguments().Length == args.Length);
                // A two-argument event gets Raised<T, K> closed over its two parameter types.
                if (args.Length > 0) handler = handler.MakeGenericMethod(args);
                // The target is null because the events are static; each handler is bound to a
                // printer carrying the event's name.
                e.AddEventHandler(null, Delegate.CreateDelegate(e.EventHandlerType, new EventPrinter(e.Name), handler));
            }
        }
    }
}
