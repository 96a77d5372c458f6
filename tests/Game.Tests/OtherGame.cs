using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

// A second copy of the game (its own engine stand-in, SDK and statics) in its own load context: the other
// player of a two-player test. Its members are reached by name.
public class OtherGame
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name.StartsWith("System") || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
		}
	}

	readonly Assembly game, stubs;

	public OtherGame(string persistentDataPath)
	{
		Context context = new Context();
		game = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		stubs = context.LoadFromAssemblyName(new AssemblyName("Stubs"));
		Set("UnityEngine.Application", "persistentDataPath", persistentDataPath);
	}

	public Type Type(string name)
	{
		return game.GetType(name) ?? stubs.GetType(name, true);
	}

	public object New(string type, params object[] args)
	{
		return Activator.CreateInstance(Type(type), args);
	}

	public object Get(string type, string member)
	{
		return Type(type).GetProperty(member)?.GetValue(null) ?? Type(type).GetField(member)?.GetValue(null);
	}

	public void Set(string type, string member, object value)
	{
		Type(type).GetProperty(member).SetValue(null, value);
	}

	public object Call(string type, string method, params object[] args)
	{
		return Type(type).GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
	}

	public void Frame()
	{
		Call("UnityEngine.EngineLoop", "Frame");
	}
}
