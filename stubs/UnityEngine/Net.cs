// Engine stand-in: stands in for Unity's WWW and WWWForm (a real HTTP request, done in the background
// while frames run) and for AndroidJavaClass, Unity's bridge to the app's Java classes: a call reaches
// the static method of the same name on the stand-in class named after the Java class's last part.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static int s_Pending;

		readonly Task m_Task;
		string m_Text = "";
		string m_Error;
		byte[] m_Bytes = new byte[0];

		internal static int Pending { get { return s_Pending; } }

		// Posts the form's fields, url-encoded; without a form it gets the url.
		public WWW(string url, WWWForm form)
		{
			Interlocked.Increment(ref s_Pending);
			m_Task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage res = form == null
						? await s_Client.GetAsync(url)
						: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
					m_Bytes = await res.Content.ReadAsByteArrayAsync();
					m_Text = Encoding.UTF8.GetString(m_Bytes);
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception e)
				{
					m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				finally
				{
					Interlocked.Decrement(ref s_Pending);
				}
			});
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public string text { get { return isDone ? m_Text : ""; } }
		public string error { get { return isDone ? m_Error : null; } }

		/// <summary>
		/// This does nothing, so the request keeps running, unlike Unity's WWW, which aborts it.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly Type m_Class;

		/// <summary>
		/// args is ignored here, unlike Unity, which passes it to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			string shortName = className.Substring(className.LastIndexOf('.') + 1);
			m_Class = Engine.FindType(shortName);
			if (m_Class == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object r = Invoke(methodName, args);
			if (r == null) return default(ReturnType);
			return (ReturnType)Convert.ChangeType(r, typeof(ReturnType), System.Globalization.CultureInfo.InvariantCulture);
		}

		object Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			foreach (MethodInfo m in m_Class.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
				try { return m.Invoke(null, args); }
				catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.ToString()); }
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + methodName + " with " + args.Length + " arguments in " + m_Class.Name);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
