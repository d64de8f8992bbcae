namespace ZenneNor.Public
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JsonFx.Json;

    /// <summary>
    /// The column id under which the server lists a member in "columns" requests.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OXColumnIDAttribute : Attribute
    {
        public OXColumnIDAttribute(int id)
        {
            this.ID = id;
        }

        public int ID { get; private set; }
    }

    /// <summary>
    /// Base of the server's objects: the common members, and the names of the members set since
    /// the last Reset, so that an update sends only those.
    /// </summary>
    public abstract class OXCommonObject<T> where T : class, new()
    {
        [JsonIgnore]
        private readonly HashSet<string> changes = new HashSet<string>();
        [JsonIgnore]
        private string id;
        [JsonIgnore]
        private string folderId;
        [JsonIgnore]
        private double jsonLastModified = double.MinValue;

        [JsonName("id"), OXColumnID(1), DefaultValue(null)]
        public string Id { get { return this.id; } set { Set(ref this.id, value); } }

        [JsonName("folder_id"), OXColumnID(20), DefaultValue(null)]
        public string FolderId { get { return this.folderId; } set { Set(ref this.folderId, value); } }

        [JsonName("last_modified"), OXColumnID(5), DefaultValue(double.MinValue)]
        public double JsonLastModified { get { return this.jsonLastModified; } set { Set(ref this.jsonLastModified, value); } }

        [JsonIgnore]
        public DateTime LastModified
        {
            get { return (double.MinValue == this.JsonLastModified) ? DateTime.MinValue : Tools.JsonDateToDateTime(this.JsonLastModified); }
            set { this.JsonLastModified = (DateTime.MinValue == value) ? double.MinValue : Tools.DateTimeToJsonDate(value); }
        }

        [JsonIgnore]
        public bool Changed
        {
            get { return 0 < this.changes.Count; }
        }

        protected void Set<TValue>(ref TValue field, TValue value, [CallerMemberName] string name = null)
        {
            if (!EqualityComparer<TValue>.Default.Equals(field, value))
            {
                field = value;
                this.changes.Add(name);
            }
        }

        public void Reset()
        {
            this.changes.Clear();
        }

        /// <summary>
        /// A new T holding only the members set since the last Reset.
        /// </summary>
        public T GetChanges()
        {
            T result = new T();
            foreach (string name in this.changes)
            {
                PropertyInfo property = typeof(T).GetProperty(name);
                property.SetValue(result, property.GetValue(this, null), null);
            }
            return result;
        }

        /// <summary>
        /// Maps one row of a "columns" answer to a T: the i-th value goes to the member whose
        /// OXColumnID is the i-th of the comma separated columns.
        /// </summary>
        public static T FromCSV(string columns, object[] row)
        {
            T result = new T();
            string[] ids = columns.Split(',');
            for (int i = 0; i < ids.Length && i < row.Length; i++)
            {
                int id = int.Parse(ids[i].Trim());
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    OXColumnIDAttribute column = property.GetCustomAttribute<OXColumnIDAttribute>();
                    if (null != column && id == column.ID && property.CanWrite)
                    {
                        object value = row[i];
                        if (null != value && !property.PropertyType.IsInstanceOfType(value))
                        {
                            value = typeof(JsonReader).GetMethod("CoerceType").MakeGenericMethod(property.PropertyType).Invoke(null, new object[] { value });
                        }
                        property.SetValue(result, value, null);
                        break;
                    }
                }
            }
            return result;
        }
    }
}
