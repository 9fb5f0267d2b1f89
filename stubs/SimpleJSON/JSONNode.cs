// Replacement for SimpleJSON's JSONNode (no registry serves SimpleJSON): only what ADSMAN.cs calls, parsed by
// System.Text.Json. A missing key or index (or a JSON null) gives a node that equals null and can be indexed further.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		JsonElement element;
		JSONNode(JsonElement element){this.element=element;}
		bool missing{get{return element.ValueKind==JsonValueKind.Undefined||element.ValueKind==JsonValueKind.Null;}}
		public static JSONNode Parse(string json){return new JSONNode(JsonDocument.Parse(json).RootElement);}
		public JSONNode this[string key]{get{JsonElement value;return new JSONNode(element.ValueKind==JsonValueKind.Object&&element.TryGetProperty(key,out value)?value:default);}}
		public JSONNode this[int index]{get{return new JSONNode(element.ValueKind==JsonValueKind.Array&&index<element.GetArrayLength()?element[index]:default);}}
		public static explicit operator string(JSONNode node){return node.missing?null:node.element.ToString();}
		/// <summary>
		/// Strings come out unquoted here, unlike SimpleJSON's ToString, which quotes them.
		/// </summary>
		public override string ToString(){return missing?"null":element.ToString();}
		public static bool operator==(JSONNode node,object other){return other==null?(object)node==null||node.missing:(object)node==other;}
		public static bool operator!=(JSONNode node,object other){return !(node==other);}
		public override bool Equals(object other){return this==other;}
		public override int GetHashCode(){return element.GetHashCode();}
	}
}
