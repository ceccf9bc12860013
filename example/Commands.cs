/*
 * Runs one line of text against the loaded scenes. The first word picks the action: wait steps the
 * engine in slices of at most one Frame, in and out report a trigger contact between two named
 * objects, and call, set and print reach public members by reflection. A name resolves first to a
 * scene object, whose components are tried in order, and only then to a class of that name, whose
 * static members are used with a null instance. Parse turns argument text into the member's type,
 * and Format turns results back into text. Failures surface as exceptions for the caller to
 * report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Turns a typed command into what touches, physics and the UI event system would do.
/// </summary>
public static class Commands
{
    // A 64th of a second adds up exactly, so waits of whole seconds land on the second.
    public const float Frame = 1f / 64;
    /// <summary>
    /// Numbers parse and print with a dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// Both instance and static members are seen, so the same lookups serve components and classes.
    /// </summary>
    const BindingFlags AnyPublic = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    /// <summary> Runs one command line; returns what it prints, or null. </summary>
    public static string Run(string line)
    {
        // Runs of spaces or tabs count as one separator; a command with too few words throws from
        // the indexing below.
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank or whitespace-only line does nothing and prints nothing.
        if (words.Length == 0) return null;
        switch (words[0])
        {
            case "wait":
                float seconds = float.Parse(words[1], Invariant);
                // For wait 1 this takes 64 full steps and t lands exactly on 1. For wait 0.1 it
                // takes six full steps and a last one of 0.00625. The 1e-4 slack keeps float error
                // from adding a tiny extra step.
                for (float t = 0; t < seconds - 1e-4f; t += Frame) Engine.Step(Math.Min(Frame, seconds - t));
                return null;
            case "in":
            case "out":
                // The first name is the trigger and the second is the object entering or leaving
                // it; the flag is true only for in.
                Engine.Trigger(Find(words[1]).GetComponent<Collider>(), Find(words[2]).GetComponent<Collider>(), words[0] == "in");
                return null;
            case "focus":
                // Any word but on turns focus off.
                Engine.Focus(words[1] == "on");
                return null;
            case "call":
                // Each remaining word is one argument, so an argument cannot contain a space.
                return Call(words[1], words[2], words.Skip(3).ToArray());
            case "set":
                Set(words[1], words[2], words[3]);
                return null;
            case "print":
                return Print(words[1]);
            default:
                // Any other first word, help included, prints this usage.
                return "commands: wait SECONDS | in TRIGGER WHO | out TRIGGER WHO | focus on|off | call TARGET METHOD [ARGS] | set TARGET MEMBER VALUE | print TARGET";
        }
    }

    /// <summary> The object of that name in the loaded scenes, active ones first. </summary>
    public static GameObject Find(string name)
    {
        // OrderBy sorts false before true, so active objects come first. It is stable, so ties
        // keep their load order. The result is null when nothing matches.
        return Engine.LoadedObjects().Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    // The scripts on the named object, or the class of that name for its static members.
    static object[] Targets(string name, out Type staticType)
    {
        var o = Find(name);
        // The class is searched only when no object has the name, by simple name, in
        // GameController's assembly and then Engine's.
        staticType = o ? null : new[] { typeof(GameController).Assembly, typeof(Engine).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name);
        if (!o && staticType == null) throw new ArgumentException("no object or class named " + name);
        // For a class the list holds one null, so each caller's loop runs once and reflection
        // reaches static members.
        return o ? o.GetComponents<object>() : new object[] { null };
    }

    static string Call(string target, string method, string[] args)
    {
        Type staticType;
        foreach (var instance in Targets(target, out staticType))
        {
            var type = staticType ?? instance.GetType();
            // Takes the first public method, instance or static, with this name and argument
            // count. Generic ones are skipped because they would need type arguments. Among
            // overloads with the same count, whichever GetMethods lists first wins.
            var m = type.GetMethods(AnyPublic).FirstOrDefault(x => x.Name == method && !x.ContainsGenericParameters && x.GetParameters().Length == args.Length);
            // A component without such a method passes the call on to the next component.
            if (m == null) continue;
            // Every argument is parsed before the call, so a bad one throws without invoking
            // anything.
            var values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
            // Exceptions from the method arrive wrapped in TargetInvocationException, which Main
            // unwraps.
            var result = m.Invoke(instance, values);
            // Void methods print nothing, while a method that returns null prints null.
            return m.ReturnType == typeof(void) ? null : Format(result);
        }
        throw new ArgumentException("no method " + method + " on " + target);
    }

    static void Set(string target, string path, string value)
    {
        Type staticType;
        // For set car state.id truck, names is state and id: the loop reads the state field of
        // CarStateHolder, then id is set on that CarState.
        var names = path.Split('.');
        foreach (var instance in Targets(target, out staticType))
        {
            object owner = instance;
            var type = staticType ?? instance.GetType();
            // Only the first segment picks the component; the rest are looked up on the runtime
            // type of each value read.
            if (type.GetMember(names[0], AnyPublic).Length == 0) continue;
            for (int i = 0; i < names.Length - 1; i++)
            {
                owner = Get(owner, type, names[i]);
                type = owner.GetType();
            }
            var field = type.GetField(names.Last(), AnyPublic);
            // A field wins over a property of the same name.
            if (field != null) field.SetValue(owner, Parse(value, field.FieldType));
            else type.GetProperty(names.Last(), AnyPublic).SetValue(owner, Parse(value, type.GetProperty(names.Last(), AnyPublic).PropertyType));
            // Only the first matching component is changed.
            return;
        }
        throw new ArgumentException("no member " + path + " on " + target);
    }

    static object Get(object owner, Type type, string name)
    {
        var field = type.GetField(name, AnyPublic);
        // Fields are tried before properties.
        return field != null ? field.GetValue(owner) : type.GetProperty(name, AnyPublic).GetValue(owner);
    }

    static string Print(string target)
    {
        Type staticType;
        var text = new StringBuilder();
        var o = Find(target);
        // The header is printed only for a scene object, and the position shown is in world space.
        if (o) text.AppendFormat("{0} ({1}) at {2}", o.name, o.activeInHierarchy ? "active" : "inactive", o.transform.position);
        foreach (var instance in Targets(target, out staticType))
        {
            // The header already shows the Transform's position.
            if (instance is Transform) continue;
            var type = staticType ?? instance.GetType();
            // DeclaredOnly because Members walks the base classes itself; without it, inherited
            // members would be listed once per level.
            var flags = BindingFlags.Public | BindingFlags.DeclaredOnly | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            var values = Members(instance, type, flags);
            // Behaviour belongs to the engine, which Members does not walk, so enabled is added by
            // hand.
            if (instance is Behaviour) values.Add("enabled=" + ((Behaviour)instance).enabled);
            // A line break goes only between entries, so output for a class, which has no header,
            // does not start with an empty line.
            if (text.Length > 0) text.AppendLine();
            text.AppendFormat("  {0}: {1}", type.Name, string.Join(", ", values));
        }
        return text.ToString();
    }

    // The public members of the type and of its game base classes, not the engine's.
    static List<string> Members(object instance, Type type, BindingFlags flags)
    {
        var values = new List<string>();
        // Starts at the type itself even if it is in Engine's assembly, then climbs base classes
        // until one lies in that assembly or none is left.
        for (var t = type; t != null && (t == type || t.Assembly != typeof(Engine).Assembly); t = t.BaseType)
        {
            values.AddRange(t.GetFields(flags).Select(f => f.Name + "=" + Format(f.GetValue(instance))));
            // Indexers are skipped because reading them needs arguments.
            values.AddRange(t.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Format(p.GetValue(instance))));
        }
        return values;
    }

    public static string Format(object value)
    {
        // Engine objects are tested first: a destroyed one is a non-null reference that converts
        // to false, so it prints null.
        if (value is UnityEngine.Object) return (UnityEngine.Object)value ? value.ToString() : "null";
        if (value == null) return "null";
        // This comes before IEnumerable, or a string would print as a list of characters.
        if (value is string) return (string)value;
        // Elements format recursively: an int array holding 1 and 2 prints [1, 2].
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        if (value is IFormattable) return ((IFormattable)value).ToString(null, Invariant);
        // Finds which class declares the parameterless ToString the value uses.
        var toString = value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType;
        // A type with its own ToString, such as Mission.Target, uses it. Others print their
        // fields, so a CarState prints {id=sedan}.
        if (toString != typeof(object) && toString != typeof(ValueType)) return value.ToString();
        return "{" + string.Join(", ", Members(value, value.GetType(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) + "}";
    }

    static object Parse(string text, Type type)
    {
        // The word null gives null for any type.
        if (text == "null") return null;
        if (type == typeof(string)) return text;
        // Enum names are case-sensitive, as in JUMP; a number is accepted too.
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(Vector3))
        {
            // A vector is written as 1,2,3 with no spaces, since a space would split it into
            // separate words.
            var xyz = text.Split(',').Select(v => float.Parse(v, Invariant)).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        // Numbers, bools and chars go through Convert with the invariant culture.
        if (type.IsPrimitive) return Convert.ChangeType(text, type, Invariant);
        // Any other type is read as an object name.
        var o = Find(text);
        if (!o) throw new ArgumentException("no object named " + text);
        if (type == typeof(GameObject)) return o;
        // Returns the first component assignable to the type; First throws when there is none.
        return o.GetComponents<Component>().First(type.IsInstanceOfType);
    }
}
