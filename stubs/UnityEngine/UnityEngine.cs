// Stand-in for the Unity engine: only the members ADSMAN.cs uses, plus Engine, the frame loop that the host's part
// (example, tests) drives. Time is simulated. WWW stands in for the config server: it answers from the folder
// named by WWW_ROOT (https://HOST/PATH is $WWW_ROOT/HOST/PATH), else with an error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Unity also takes a component and keeps its GameObject; here a component throws
		/// InvalidCastException.
		/// </summary>
		public static void DontDestroyOnLoad(Object target){((GameObject)target).kept=true;}
	}
	public class Component : Object { public GameObject gameObject; }
	public class GameObject : Object {
		internal static List<GameObject> all=new List<GameObject>();
		internal List<Component> components=new List<Component>();
		internal bool kept;
		string name;
		public GameObject(string name){this.name=name;all.Add(this);}
		public static GameObject Find(string name){return all.Find(g=>g.name==name);}
		/// <summary>
		/// Unity calls Awake inside AddComponent and Start before the first Update; this stub sends
		/// neither.
		/// </summary>
		public T AddComponent<T>() where T:Component,new(){var c=new T();c.gameObject=this;components.Add(c);return c;}
		public T GetComponent<T>() where T:Component{return (T)components.Find(c=>c is T);}
	}
	public class Coroutine { internal IEnumerator routine; internal object waitfor; internal int frame; internal bool done; }
	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine(IEnumerator routine){var c=new Coroutine{routine=routine};Engine.Step(c);if(!c.done){Engine.coroutines.Add(c);}return c;}
		public void InvokeRepeating(string methodName,float time,float repeatRate){Engine.invokes.Add(new Engine.Invoke{target=this,method=methodName,next=Engine.time+time,rate=repeatRate});}
		public void CancelInvoke(string methodName){Engine.invokes.RemoveAll(i=>i.target==this&&i.method==methodName);}
	}
	public static class Application {
		public static int levelCount=1,loadedLevel;
		/// <summary>
		/// No OnLevelWasLoaded or OnDestroy message is sent here, unlike Unity.
		/// </summary>
		public static void LoadLevel(int index){loadedLevel=index;GameObject.all.RemoveAll(g=>!g.kept);}
	}
	public static class Time { public static float deltaTime,timeScale=1,realtimeSinceStartup; }
	public static class Random {
		static System.Random random=new System.Random();
		public static int Range(int min,int max){return random.Next(min,max);}
	}
	public static class Mathf { public static float Clamp(float value,float min,float max){return Math.Max(min,Math.Min(max,value));} }
	public static class Screen { public static int width=800,height=480; }
	public struct Color {
		public float r,g,b,a;
		public static readonly Color black=new Color{a=1},white=new Color{r=1,g=1,b=1,a=1};
	}
	public struct Rect { public Rect(float x,float y,float width,float height){} }
	public enum TextAnchor { UpperCenter, LowerCenter }
	public class Texture2D {
		public Texture2D(int width,int height){}
		public void SetPixel(int x,int y,Color color){}
		public void Apply(){}
	}
	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyle(string styleName){}
	}
	public class GUISkin { public GUIStyle label=new GUIStyle("label"); }
	public static class GUI {
		internal static List<string> texts=new List<string>();
		public static Color color=Color.white;
		public static GUISkin skin=new GUISkin();
		public static void DrawTexture(Rect position,Texture2D image){}
		/// <summary>
		/// Always false, as no click is simulated; Unity's gives true on the frame of a click.
		/// </summary>
		public static bool Button(Rect position,string text,GUIStyle style){if(!texts.Contains(text)){texts.Add(text);}return false;}
	}
	public class WWW {
		public string text="",error;
		/// <summary>
		/// The answer is ready when the constructor returns; Unity's WWW downloads in the
		/// background and finishes later.
		/// </summary>
		public WWW(string url){
			var root=Environment.GetEnvironmentVariable("WWW_ROOT");
			var file=root==null?null:Path.Combine(root,url.Substring(url.IndexOf("://")+3));
			if(file!=null&&File.Exists(file)){text=File.ReadAllText(file);}else{error="Cannot resolve destination host";}
			Engine.Log("WWW: "+url+" -> "+(error??"answered"));
		}
	}
	// The host's side: runs frames as Unity does (Update, then due invokes and coroutines, then OnGUI) and sends focus.
	public static class Engine {
		internal class Invoke { internal MonoBehaviour target; internal string method; internal float next,rate; }
		internal static List<Invoke> invokes=new List<Invoke>();
		internal static List<Coroutine> coroutines=new List<Coroutine>();
		internal static float time;
		static int frame;
		public static string screen="";
		internal static void Step(Coroutine c){if(c.routine.MoveNext()){c.waitfor=c.routine.Current;c.frame=frame;}else{c.done=true;}}
		public static void Frame(float seconds){
			frame++;Time.realtimeSinceStartup+=seconds;Time.deltaTime=seconds*Time.timeScale;time+=Time.deltaTime;
			Send("Update");
			foreach(var i in invokes.ToArray()){while(invokes.Contains(i)&&i.next<=time){i.next+=i.rate;Call(i.target,i.method);}}
			for(int k=coroutines.Count-1;k>=0;k--){var c=coroutines[k];if(c.waitfor is Coroutine inner?inner.done:c.frame<frame){Step(c);}}
			coroutines.RemoveAll(c=>c.done);
			GUI.texts.Clear();Send("OnGUI");
			var now=string.Join(" + ",GUI.texts);
			if(now!=screen){screen=now;Log("screen: "+(now==""?"game":now));}
		}
		public static void Run(float seconds){for(int i=0;i<seconds*50;i++){Frame(0.02f);}}
		public static void Focus(bool focus){Send("OnApplicationFocus",focus);}
		public static void Log(string line){Console.WriteLine(FormattableString.Invariant($"{Time.realtimeSinceStartup,7:F2}s {line}"));}
		static void Send(string method,params object[] args){foreach(var g in GameObject.all.ToArray()){foreach(var c in g.components.ToArray()){Call(c,method,args);}}}
		static void Call(Component c,string method,params object[] args){c.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(c,args);}
	}
}
