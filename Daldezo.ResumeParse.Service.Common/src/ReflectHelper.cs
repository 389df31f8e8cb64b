/*
 * Reflection walks over model types that collect property names, descriptions, values and
 * attribute-driven groupings into dictionaries. Each walk method loops over type.GetProperties(),
 * treats properties carrying a given attribute as leaves, recurses into the declared type of the
 * others, and merges the child dictionary into its own. The attribute tests (IsField,
 * ContainMatchField and the Is...Defined checks) and the name and description getters feed those
 * walks. The only shared state is replaceReg, which the static constructor sets before first use
 * and which GetAllPropertys applies to the values it reads. GetFields stands apart: it reads
 * values two levels deep from one instance.
 */
namespace Daldezo.ResumeParse.Service.Common {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ComponentModel;
    using Daldezo.ResumeParse.CustomAttribute;
    using System.Text.RegularExpressions;
    
    
    public partial class ReflectHelper {
        /// <summary>
        /// The pattern whose matches GetAllPropertys removes from int and string values when
        /// containSign is false; it is set only in the static constructor.
        /// </summary>
        private static Regex replaceReg;
        
        /// <summary>
        /// The runtime runs this before any static member is first used, so replaceReg is ready
        /// before the first GetAllPropertys call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ReflectHelper() {
            // Built once per type and shared by every call to GetAllPropertys; a Regex instance
            // can be used from several threads at once for matching and replacing.
            replaceReg = new Regex("SIGN_PATTERN");
        }
        
        /// <summary>
        /// Groups the field names of ResumeField-marked properties by the container they sit in.
        /// The walked type's own marked properties go under parent; each unmarked property of
        /// another type is walked with its PropertyInfo.ToString() text, which holds its type and
        /// name, as the child's key. Example: a type with marked Name and unmarked Contact whose
        /// type holds marked Phone gives {parent: [name of Name], Contact's ToString text: [name of
        /// Phone]}. Unmarked string or int properties are walked too, but they add nothing because
        /// their own properties are unmarked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<string>> GetAllField(Type type, string parent) {
            IDictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
            // Recursion has no depth guard. A property of the walked type itself is skipped, but a
            // type that reaches itself through other unmarked types recurses until the stack overflows.
            foreach (PropertyInfo property in type.GetProperties()) {
                if (IsField(property)) {
                    // The parent bucket is made only when a marked field is found, so a type with
                    // no marked fields adds no entry for parent.
                    if (!fields.ContainsKey(parent)) {
                        fields.Add(parent, new List<string>());
                    }
                    fields[parent].Add(GetPropertyFieldName(property));
                }
                else if (property.PropertyType != type) {
                    // The child key is only that property's own text, not a path, so a bucket
                    // found two levels down carries no trace of the outer container.
                    IDictionary<string, List<string>> childFields = GetAllField(property.PropertyType, property.ToString());
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        foreach (KeyValuePair<string, List<string>> childField in childFields) {
                            // The first group seen for a key wins. A later child group with the
                            // same key is dropped whole, not merged. Two containers of the same
                            // type in one parent both yield the same keys, so only one set is
                            // kept.
                            if (!fields.ContainsKey(childField.Key)) {
                                fields.Add(childField.Key, childField.Value);
                            }
                        }
                    }
                }
            }
            // The result is empty, never null, when no marked property is found at any depth.
            return fields;
        }
        
        /// <summary>
        /// Maps the field name of each MatchFields-marked property to the trimmed comma-separated
        /// list from its attribute, flattening every depth into one dictionary. Unmarked properties
        /// are walked by their declared type, whatever it is. Names from different depths share one
        /// key space, and whichever is added first in property order wins.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<string>> GetKeyMatchFields(Type type) {
            IDictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                if (ContainMatchField(property)) {
                    string key = GetPropertyFieldName(property);
                    // For a repeated field name, only the first property's match list is kept.
                    if (!fields.ContainsKey(key)) {
                        // ContainMatchField has just found the attribute, so this returns a list,
                        // not the null it gives when the attribute is absent.
                        List<string> childFields = GetKeyMatchFieldList(property);
                        fields.Add(key, childFields);
                    }
                }
                else {
                    // Child keys are plain field names, so a nested field whose name is already
                    // present is dropped here.
                    IDictionary<string, List<string>> childFields = GetKeyMatchFields(property.PropertyType);
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        foreach (KeyValuePair<string, List<string>> childField in childFields) {
                            if (!fields.ContainsKey(childField.Key)) {
                                fields.Add(childField.Key, childField.Value);
                            }
                        }
                    }
                }
            }
            return fields;
        }
        
        /// <summary>
        /// Same grouping as GetAllField, but each entry pairs the field name with
        /// GetPropertyFieldDescription. Example: a marked property with Description("Mobile") adds
        /// (its field name, "Mobile"), and one with no DescriptionAttribute adds (its field name,
        /// ""). Unmarked properties are walked by declared type, with no check against the walked
        /// type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<KeyValuePair<string, string>>> GetAllFieldDescription(Type type, string parent) {
            IDictionary<string, List<KeyValuePair<string, string>>> allFields = new Dictionary<string, List<KeyValuePair<string, string>>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                if (IsField(property)) {
                    if (!allFields.ContainsKey(parent)) {
                        allFields.Add(parent, new List<KeyValuePair<string, string>>());
                    }
                    string fieldName = GetPropertyFieldName(property);
                    string fieldDescripetion = GetPropertyFieldDescription(property);
                    allFields[parent].Add(new KeyValuePair<string, string>(fieldName, fieldDescripetion));
                }
                else {
                    // As in GetAllField, the child's key is the unmarked property's ToString()
                    // text.
                    IDictionary<string, List<KeyValuePair<string, string>>> childFields = GetAllFieldDescription(property.PropertyType, property.ToString());
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> childField in childFields) {
                            if (!allFields.ContainsKey(childField.Key)) {
                                allFields.Add(childField.Key, childField.Value);
                            }
                        }
                    }
                }
            }
            return allFields;
        }
        
        /// <summary>
        /// Flattens an object graph into entries keyed "WalkedType.Property", each holding the
        /// value text and its Description. Only int and string properties with a non-blank
        /// Description are added. Other non-null values are walked: collections item by item,
        /// anything else by its declared type. Example: a Name string "Ann" with
        /// Description("Name") on a type whose full name is N.Resume gives "N.Resume.Name" mapped
        /// to ("Ann" with replaceReg matches removed, "Name").
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<string, KeyValuePair<string, string>> GetAllPropertys(Type type, object obj, bool containSign = false) {
            Dictionary<string, KeyValuePair<string, string>> allProperty = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                // Indexers such as string's Chars need index arguments, so GetValue with null
                // would throw for them.
                if (property.GetIndexParameters().Length > 0) {
                    continue;
                }
                // Getter exceptions are not caught. obj must be an instance of type, except for
                // static properties.
                object value = property.GetValue(obj, null);
                string propertyName = property.Name;
                // The helper may return "" when there is no attribute or null when Description is
                // null; the whitespace check below treats both as missing.
                string propertyDescripetion = GetPropertyDescription(property);
                // A null int or string still enters the else branch, but the value != null test
                // there skips it. A non-null string or int without a description is neither added
                // nor walked.
                if (((value != null) 
                            && (property.PropertyType == typeof(int) 
                            || (property.PropertyType == typeof(string))))) {
                    if (!string.IsNullOrWhiteSpace(propertyDescripetion)) {
                        string fieldValue = value.ToString();
                        // When containSign is true the raw text is kept. When it is false, every
                        // replaceReg match is removed, and a value with no match comes out
                        // unchanged.
                        if (!containSign) {
                            fieldValue = replaceReg.Replace(value.ToString(), "");
                        }
                        // Type.ToString() gives the full name of the type walked at this level, so
                        // the same property read through two containers of one type makes the same
                        // key, which the merges below suffix.
                        allProperty.Add(string.Format("{0}.{1}", type.ToString(), propertyName), new KeyValuePair<string, string>(fieldValue, propertyDescripetion));
                    }
                }
                else {
                    if (value != null) {
                        // A string is not an ICollection, so only containers such as arrays and
                        // lists are walked item by item. Each item is scanned by its runtime type,
                        // not the declared element type.
                        if ((value is System.Collections.ICollection)) {
                            // The int/string test is never applied to the items themselves. For a
                            // List<string>, each string is walked as an object: Chars is skipped
                            // as an indexer, and Length has no Description, so nothing is added.
                            foreach (object subValue in ((System.Collections.ICollection)(value))) {
                                // A null item in the collection throws here on GetType().
                                Dictionary<string, KeyValuePair<string, string>> subProperty = GetAllPropertys(subValue.GetType(), subValue, containSign);
                                if ((subProperty != null) 
                                            && (subProperty.Count > 0)) {
                                    foreach (KeyValuePair<string, KeyValuePair<string, string>> fieldValue in subProperty) {
                                        if (!allProperty.ContainsKey(fieldValue.Key)) {
                                            allProperty.Add(fieldValue.Key, fieldValue.Value);
                                        }
                                        else {
                                            // Several items of one type give the same
                                            // "Type.Property" key. Repeats get "|" plus a fresh
                                            // Guid so all are kept. Key order still follows the
                                            // order of insertion, but the suffixes differ on every
                                            // run. Example: "Job.Title" then "Job.Title|<guid>".
                                            allProperty.Add((fieldValue.Key + ("|" 
                                                            + (Guid.NewGuid().ToString() + ""))), fieldValue.Value);
                                        }
                                    }
                                }
                            }
                        }
                        else if (property.PropertyType != type) {
                            // Scanned by the declared property type. Properties that exist only on
                            // a derived runtime type are not read.
                            Dictionary<string, KeyValuePair<string, string>> subProperty = GetAllPropertys(property.PropertyType, value, containSign);
                            // Same merge as the collection branch: a key already present gets "|"
                            // and a new Guid, so no entry is lost.
                            if ((subProperty != null) 
                                        && (subProperty.Count > 0)) {
                                foreach (KeyValuePair<string, KeyValuePair<string, string>> fieldValue in subProperty) {
                                    if (!allProperty.ContainsKey(fieldValue.Key)) {
                                        allProperty.Add(fieldValue.Key, fieldValue.Value);
                                    }
                                    else {
                                        allProperty.Add((fieldValue.Key + ("|" 
                                                        + (Guid.NewGuid().ToString() + ""))), fieldValue.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The result is empty, never null, when nothing qualifies.
            return allProperty;
        }
        
        /// <summary>
        /// Groups field names by job-info type. A marked leaf goes under
        /// GetPropertyFieldJobTypeName of its own JobInfoType marker, or under "default" when it
        /// has none. An unmarked container's marker then renames the "default" group of everything
        /// below it. Example: container Work, whose marker name is "work", holds leaf A with no
        /// marker and leaf B marked "edu"; the result is {"work": [A's name], "edu": [B's name]}.
        /// Without a marker on Work, A stays under "default".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<string>> GetAllJobTypeField(Type type) {
            IDictionary<string, List<string>> allFields = new Dictionary<string, List<string>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                if (IsField(property)) {
                    // Unlike GetAllField, buckets with the same key are merged here, so names from
                    // several containers add up in one list.
                    string fieldInfoType = null;
                    if (IsFieldJobTypeInfoDefined(property)) {
                        fieldInfoType = GetPropertyFieldJobTypeName(property);
                    }
                    else {
                        fieldInfoType = "default";
                    }
                    if (!allFields.ContainsKey(fieldInfoType)) {
                        allFields.Add(fieldInfoType, new List<string>());
                    }
                    allFields[fieldInfoType].Add(GetPropertyFieldName(property));
                }
                else {
                    // Every unmarked property is walked by its declared type, with no check
                    // against the walked type.
                    IDictionary<string, List<string>> childFields = GetAllJobTypeField(property.PropertyType);
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        string fieldInfoType = null;
                        // The container marker is read only after the child has returned entries,
                        // so a marker on a container with no marked fields inside has no effect.
                        if (IsFieldJobTypeInfoDefined(property)) {
                            fieldInfoType = GetPropertyFieldJobTypeName(property);
                        }
                        foreach (KeyValuePair<string, List<string>> childField in childFields) {
                            string key = childField.Key;
                            // Only "default" is renamed. Keys already given by a deeper marker
                            // keep that deeper name, so the innermost marker wins.
                            if ((key == "default")) {
                                key = ((fieldInfoType == null) 
                                            ? (key) : (fieldInfoType));
                            }
                            if (!allFields.ContainsKey(key)) {
                                // The child's list object is stored as is, and later merges append
                                // to it. It is a fresh list from the recursive call, so nothing
                                // outside is changed.
                                allFields.Add(key, childField.Value);
                            }
                            else {
                                foreach (string field in childField.Value) {
                                    allFields[key].Add(field);
                                }
                            }
                        }
                    }
                }
            }
            return allFields;
        }
        
        /// <summary>
        /// Same algorithm as GetAllJobTypeField, keyed by ResumeFieldParagraph markers through
        /// GetPropertyFieldParagraphName. Leaves with no marker fall under "default", a container's
        /// marker renames only the "default" group below it, and lists with the same key are
        /// concatenated. Example: two containers whose marker names are both "p" give one "p" list
        /// holding both sets of names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<string>> GetAllParagraphField(Type type) {
            IDictionary<string, List<string>> allFields = new Dictionary<string, List<string>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                if (IsField(property)) {
                    string fieldInfoType = null;
                    if (IsFieldParagraphDefined(property)) {
                        fieldInfoType = GetPropertyFieldParagraphName(property);
                    }
                    else {
                        fieldInfoType = "default";
                    }
                    if (!allFields.ContainsKey(fieldInfoType)) {
                        allFields.Add(fieldInfoType, new List<string>());
                    }
                    allFields[fieldInfoType].Add(GetPropertyFieldName(property));
                }
                else {
                    IDictionary<string, List<string>> childFields = GetAllParagraphField(property.PropertyType);
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        string fieldInfoType = null;
                        if (IsFieldParagraphDefined(property)) {
                            fieldInfoType = GetPropertyFieldParagraphName(property);
                        }
                        foreach (KeyValuePair<string, List<string>> childField in childFields) {
                            string key = childField.Key;
                            if ((key == "default")) {
                                key = ((fieldInfoType == null) 
                                            ? (key) : (fieldInfoType));
                            }
                            if (!allFields.ContainsKey(key)) {
                                // As in GetAllJobTypeField, the stored child list is the one later
                                // names with the same key are appended to.
                                allFields.Add(key, childField.Value);
                            }
                            else {
                                foreach (string field in childField.Value) {
                                    allFields[key].Add(field);
                                }
                            }
                        }
                    }
                }
            }
            return allFields;
        }
        
        /// <summary>
        /// Same algorithm as GetAllParagraphField, keyed by ResumeFieldSubParagraph markers through
        /// GetPropertyFieldSubParagraphName, with "default" for leaves that have no marker. The
        /// innermost marker decides a field's group, and groups with the same key from different
        /// containers are concatenated in property order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IDictionary<string, List<string>> GetAllSubParagraphField(Type type) {
            IDictionary<string, List<string>> allFields = new Dictionary<string, List<string>>();
            foreach (PropertyInfo property in type.GetProperties()) {
                if (IsField(property)) {
                    string fieldInfoType = null;
                    if (IsFieldSubParagraphInfoDefined(property)) {
                        fieldInfoType = GetPropertyFieldSubParagraphName(property);
                    }
                    else {
                        fieldInfoType = "default";
                    }
                    if (!allFields.ContainsKey(fieldInfoType)) {
                        allFields.Add(fieldInfoType, new List<string>());
                    }
                    allFields[fieldInfoType].Add(GetPropertyFieldName(property));
                }
                else {
                    IDictionary<string, List<string>> childFields = GetAllSubParagraphField(property.PropertyType);
                    if ((childFields != null) 
                                && (childFields.Count > 0)) {
                        string fieldInfoType = null;
                        if (IsFieldSubParagraphInfoDefined(property)) {
                            fieldInfoType = GetPropertyFieldSubParagraphName(property);
                        }
                        foreach (KeyValuePair<string, List<string>> childField in childFields) {
                            string key = childField.Key;
                            if ((key == "default")) {
                                key = ((fieldInfoType == null) 
                                            ? (key) : (fieldInfoType));
                            }
                            if (!allFields.ContainsKey(key)) {
                                // As above, the child's fresh list is stored and later merges
                                // append to it.
                                allFields.Add(key, childField.Value);
                            }
                            else {
                                foreach (string field in childField.Value) {
                                    allFields[key].Add(field);
                                }
                            }
                        }
                    }
                }
            }
            return allFields;
        }
        
        /// <summary>
        /// Reads the first MatchFieldsAttribute found directly on the member, cast from object to
        /// MemberInfo, and returns null when none is present.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<string> GetKeyMatchFieldList(object property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(MatchFieldsAttribute), false);
            if ((attributes != null) 
                        && (attributes.Length > 0)) {
                MatchFieldsAttribute matchAttribute = ((MatchFieldsAttribute)(attributes[0]));
                // Example: Fields "a, b,,c" splits into "a", " b", "" and "c"; the empty entry is
                // skipped and the rest trim to ["a", "b", "c"].
                string[] fields = matchAttribute.Fields.Split(',');
                List<string> fieldList = new List<string>();
                foreach (string field in fields) {
                    // The empty check runs before Trim, so an entry of spaces only, as in "a, ,b",
                    // is kept as an empty string.
                    if (!string.IsNullOrEmpty(field)) {
                        fieldList.Add(field.Trim());
                    }
                }
                return fieldList;
            }
            return null;
        }
        
        /// <summary>
        /// Reads the first DescriptionAttribute found on the property. GetAllFieldDescription uses
        /// this for its description text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetPropertyFieldDescription(PropertyInfo property) {
            object[] attributes = ((PropertyInfo)(property)).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (((attributes != null) 
                        && (attributes.Length > 0))) {
                DescriptionAttribute fieldAttribute = ((DescriptionAttribute)(attributes[0]));
                // Falls back to the property name only when Description is null. A property with
                // no DescriptionAttribute gives "" instead.
                return fieldAttribute.Description ?? property.Name;
            }
            return "";
        }
        
        /// <summary>
        /// The presence of ResumeFieldAttribute is the test every walk uses to split leaves from
        /// containers; the attribute's contents are not read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsField(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(ResumeFieldAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        /// <summary>
        /// True when MatchFieldsAttribute is on the property; GetKeyMatchFields uses this to choose
        /// between reading the list and walking deeper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ContainMatchField(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(MatchFieldsAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFieldContainer(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(ResumeFieldContainerAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        /// <summary>
        /// Decides whether GetAllParagraphField names a group from the property's own paragraph
        /// marker or uses "default".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFieldParagraphDefined(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(ResumeFieldParagraphAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        /// <summary>
        /// GetAllJobTypeField uses this on both leaves and containers to decide whether a job-info
        /// name applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFieldJobTypeInfoDefined(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(JobInfoTypeAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        /// <summary>
        /// GetAllSubParagraphField uses this on both leaves and containers to decide whether a
        /// sub-paragraph name applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFieldSubParagraphInfoDefined(PropertyInfo property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(ResumeFieldSubParagraphAttribute), false);
            return ((attributes != null) 
                        && (attributes.Length > 0));
        }
        
        /// <summary>
        /// Reads values two levels deep from t. Each property value is treated as a list of
        /// children, and each child property becomes "Property.Index.ChildProperty". A value counts
        /// as filled when it is a non-zero int, a DateTime other than MinValue, a non-blank string,
        /// a non-empty string[], or any other non-null value. Filled values store their text, or ""
        /// when withValue is false; unfilled ones store null. Example: Basic holding Age=0 and
        /// Name="Ann" with withValue true gives "Basic..Age" mapped to null and "Basic..Name"
        /// mapped to "Ann".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetFields<T>(T t, bool withValue) {
            Dictionary<string, string> fieldList = new Dictionary<string, string>();
            // Uses the runtime type of t, so properties declared only on a derived type are read
            // as well.
            PropertyInfo[] properties = t.GetType().GetProperties();
            foreach (PropertyInfo property in properties) {
                object part = property.GetValue(t, null);
                if ((part != null)) {
                    // A single object is wrapped as a one-item array, so single objects and lists
                    // share one loop. A string part is IEnumerable, so its chars are walked as
                    // children.
                    if (!(part is System.Collections.IEnumerable)) {
                        part = new object[] {
                                part};
                    }
                    // Starts at -1 and is raised before use, so the first child has index 0 and
                    // gets the empty slot in its key.
                    int index = -1;
                    foreach (object child in ((System.Collections.IEnumerable)(part))) {
                        index = (index + 1);
                        // Each child is read by its own runtime type, so items of different types
                        // in one list can yield different property names.
                        PropertyInfo[] childProperties = child.GetType().GetProperties();
                        foreach (PropertyInfo childProperty in childProperties) {
                            object childPart = childProperty.GetValue(child, null);
                            if ((childPart != null)) {
                                // The comparisons below against 0.GetType(),
                                // DateTime.Now.GetType() and "".GetType() are the same as
                                // comparing with typeof(int), typeof(DateTime) and typeof(string).
                                Type childPartType = childPart.GetType();
                                bool add = false;
                                // Exact runtime type checks. Nullable, long or derived values fall
                                // through to the catch-all and count as filled.
                                if ((childPartType == 0.GetType())) {
                                    if (((int)(childPart) != 0)) {
                                        add = true;
                                    }
                                }
                                else {
                                    if ((childPartType == DateTime.Now.GetType())) {
                                        if (((DateTime)(childPart) != DateTime.MinValue)) {
                                            add = true;
                                        }
                                    }
                                    else {
                                        if ((childPartType == "".GetType())) {
                                            if ((((string)(childPart)).Trim() != string.Empty)) {
                                                add = true;
                                            }
                                        }
                                        else {
                                            if ((childPartType == typeof(string[]))) {
                                                // An empty string array is left unfilled and so
                                                // stores null.
                                                if (((childPart as string[]).Length != 0)) {
                                                    // Joined with "、", so a string array shows as one
                                                    // text. Example: {"a","b"} gives "a、b".
                                                    childPart = string.Join("、", (childPart as string[]));
                                                    add = true;
                                                }
                                            }
                                            else {
                                                add = true;
                                            }
                                        }
                                    }
                                }
                                // The first item gets an empty index and later ones count from 2.
                                // Example: "Jobs..Title", "Jobs.2.Title", "Jobs.3.Title".
                                string key = string.Format("{0}.{1}.{2}", property.Name, ((index == 0) 
                                                ? ("") : ((index + 1).ToString())), childProperty.Name);
                                // Stays null for unfilled values, so callers can tell them apart
                                // from filled ones, which get "" when withValue is false.
                                string value = null;
                                if (add) {
                                    if (withValue) {
                                        value = childPart.ToString();
                                    }
                                    else {
                                        value = "";
                                    }
                                }
                                // Dictionary.Add throws if two parts produce the same key. Null
                                // children are skipped entirely, while unfilled non-null ones are
                                // kept with a null value.
                                fieldList.Add(key, value);
                            }
                        }
                    }
                }
            }
            return fieldList;
        }
        
        /// <summary>
        /// Unlike GetPropertyFieldDescription, this returns Description as is, which can be null,
        /// and gives no name fallback. GetAllPropertys treats null and "" the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetPropertyDescription(object property) {
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (((attributes != null) 
                        && (attributes.Length > 0))) {
                DescriptionAttribute fieldAttribute = ((DescriptionAttribute)(attributes[0]));
                return fieldAttribute.Description;
            }
            return "";
        }
    }
}
