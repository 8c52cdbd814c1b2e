// Stand-in for the SimpleJSON library (not served by NuGet), written for this project: not its code.
// JSON.Parse hands on to System.Text.Json; a JSONNode keeps the parsed value.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonNode value;
		internal JSONNode(JsonNode value) { this.value = value; }
		/// <summary>The value as JSON text.</summary>
		public override string ToString() { return value == null ? "null" : value.ToJsonString(); }
	}

	public static class JSON
	{
		/// <summary>The parsed text; null for an empty reply. Text that is not JSON throws.</summary>
		public static JSONNode Parse(string aJSON) { return string.IsNullOrWhiteSpace(aJSON) ? null : new JSONNode(JsonNode.Parse(aJSON)); }
	}
}
