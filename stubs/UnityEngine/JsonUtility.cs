// Stand-in for the Unity engine's JsonUtility, over Newtonsoft.Json with the engine's field rules: public
// and [SerializeField] fields (no properties) whose types are primitives, enums, strings, [Serializable]
// classes, arrays and lists of them; enums as numbers. Asset references (Texture, Sprite, AudioClip...)
// are written as their name and read back as a blank asset of that name. GameObject and component
// references are left to the caller (the engine stand-in resolves them in prefabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Converts objects to and from JSON as the engine does.</summary>
    public static class JsonUtility
    {
        /// <summary>A serializer with the engine's field rules, for other stand-ins.</summary>
        public static JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        });

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            StringWriter text = new StringWriter();
            Serializer.Serialize(new JsonTextWriter(text) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None }, obj);
            return text.ToString();
        }

        public static T FromJson<T>(string json) => (T)Serializer.Deserialize(new StringReader(json), typeof(T));

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            Serializer.Populate(new StringReader(json), objectToOverwrite);

        static bool IsAsset(Type t) =>
            typeof(Object).IsAssignableFrom(t) && !typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t);

        static bool IsSerializable(Type t)
        {
            Type element = Serialization.ElementType(t);
            if (element != null)
                return Serialization.ElementType(element) == null && IsSerializable(element);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || IsAsset(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                Serialization.Fields(objectType).Where(f => IsSerializable(f.FieldType)).ToList<MemberInfo>();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                Type type = ((FieldInfo)member).FieldType;
                if (IsAsset(type))
                    property.Converter = new AssetConverter();
                else if (Serialization.ElementType(type) != null && IsAsset(Serialization.ElementType(type)))
                    property.ItemConverter = new AssetConverter();
                return property;
            }
        }

        /// <summary>An asset reference as its name; a name read back gives a blank asset of that name.</summary>
        class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => IsAsset(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Object asset = value as Object;
                writer.WriteValue(asset == null ? null : asset.name);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType != JsonToken.String)
                {
                    reader.Skip();
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(objectType);
                asset.name = (string)reader.Value;
                return asset;
            }
        }
    }
}
