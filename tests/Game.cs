using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game keeps its state in static fields: each test starts from a fresh Program, as Main makes
// it, after every static field of the game is set back to its first value.
static class Game
{
    public const int Enter = 0, Up = 1, Left = 2, Down = 3, Right = 4, Space = 5, Shift = 6;

    public static Program Start()
    {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // Fields set to their default value have no initializer, so every field is cleared first;
        // Program's initializers run before the others, which read its tracks.
        Type[] types = typeof(Program).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .OrderBy(t => t != typeof(Program)).ToArray();
        foreach (FieldInfo f in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
        foreach (Type t in types.Where(t => t.TypeInitializer != null)) t.TypeInitializer.Invoke(null, null);
        return new Program();
    }

    // One 50 ms tick of the form's timer, as the running game gets it.
    public static void Tick(int count = 1)
    {
        MethodInfo onTick = typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < count; i++) onTick.Invoke(Program.tm, new object[] { EventArgs.Empty });
    }

    // A fresh press, held for one tick and released.
    public static void Press(int key)
    {
        Program.mDownKey[key] = 1;
        Tick();
        Program.mDownKey[key] = 0;
    }

    // A press, then the ticks that a step at walking speed takes to end.
    public static void Step(int key, int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Press(key);
            Tick(12);
        }
    }

    public static Bitmap Paint(Program game, int width, int height)
    {
        Bitmap shot = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(shot))
        {
            typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(game, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, width, height)) });
        }
        return shot;
    }
}

// A Random whose every draw is the lowest value plus a fixed offset.
class FixedRandom : Random
{
    private int offset;

    public FixedRandom(int offset)
    {
        this.offset = offset;
    }

    public override int Next(int maxValue)
    {
        return Math.Min(offset, maxValue - 1);
    }

    public override int Next(int minValue, int maxValue)
    {
        return Math.Min(minValue + offset, maxValue - 1);
    }
}
