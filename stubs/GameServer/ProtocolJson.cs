// Stand-in for the game server's data layer (see GameServer.cs): fills the project's protocol
// objects from JSON. A JSON object's members name the object's fields without their trailing
// underscore ("propTable", "carTableInfo", …); values are numbers, strings, string lists, nested
// objects, lists, and tables whose keys are numbers. A key or a number may also be written as a
// constant of the game's code, "Holder.NAME" (e.g. "p_tbl.game_const_table_ver",
// "tellalix.ITEM_TYPE.GEM"), and a number as "now", "now+SECONDS" or "now-SECONDS" (Unix time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using SpringCat.NET.Wave;
using tellalix.protocol;

namespace LocalServer
{
	public static class ProtocolJson
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		static readonly Assembly game = typeof(gc_compressed_ans).Assembly;
		static readonly Dictionary<string, long> constants = new Dictionary<string, long>();

		public static T Fill<T>(T target, JsonNode json)
		{
			if (json == null) return target;
			foreach (KeyValuePair<string, JsonNode> member in json.AsObject())
			{
				FieldInfo field = target.GetType().GetField(member.Key + "_", Fields) ?? target.GetType().GetField(member.Key, Fields);
				if (field == null) throw new InvalidDataException(target.GetType().Name + " has no field " + member.Key);
				field.SetValue(target, Value(field.FieldType, field.GetValue(target), member.Value));
			}
			return target;
		}

		static object Value(Type type, object current, JsonNode node)
		{
			if (type == typeof(string)) return (string)node;
			if (type.IsArray)
			{
				JsonArray items = node.AsArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) array.SetValue(Value(type.GetElementType(), null, items[i]), i);
				return array;
			}
			if (type.IsPrimitive) return Convert.ChangeType(Number(node), type);
			if (typeof(IObjectBase).IsAssignableFrom(type)) return Fill(current ?? Activator.CreateInstance(type), node);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Type[] kv = type.GetGenericArguments();
				IDictionary table = (IDictionary)Activator.CreateInstance(type);
				foreach (KeyValuePair<string, JsonNode> entry in node.AsObject())
				{
					table[Convert.ChangeType(Number(entry.Key), kv[0])] = Value(kv[1], null, entry.Value);
				}
				return table;
			}
			throw new InvalidDataException("no JSON form for " + type.Name);
		}

		/// <summary>
		/// A JSON number, or a string holding a number or a constant's name.
		/// </summary>
		public static long Number(JsonNode node)
		{
			return node.GetValueKind() == JsonValueKind.String ? Number((string)node) : (long)node.AsValue().GetValue<double>();
		}

		public static long Number(string text)
		{
			long number;
			if (long.TryParse(text, out number)) return number;
			if (text.StartsWith("now")) return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (text.Length > 3 ? long.Parse(text.Substring(3)) : 0);
			lock (constants)
			{
				if (!constants.TryGetValue(text, out number)) constants[text] = number = Constant(text);
			}
			return number;
		}

		static long Constant(string name)
		{
			int dot = name.LastIndexOf('.');
			string holder = dot < 0 ? string.Empty : name.Substring(0, dot);
			foreach (Type type in game.GetTypes())
			{
				if (type.Name != holder && type.FullName.Replace('+', '.') != holder && !type.FullName.Replace('+', '.').EndsWith("." + holder)) continue;
				FieldInfo field = type.GetField(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
				if (field != null) return Convert.ToInt64(field.GetValue(null));
			}
			throw new InvalidDataException("no constant " + name);
		}
	}
}
