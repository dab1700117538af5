/*
 * Reads and writes the .solog project XML by reflection: a property is saved only if IsSaved
 * accepts it, and ToText and FromText turn its value into invariant-culture text and back.
 * ModelToXml writes a model's saved properties as attributes of one element named after its type.
 * Test rows add their type name, their sample's index in the given sample list, and their own XML
 * as the first child. Loading goes from file bytes to an XmlDocument to the model's FromXml, and a
 * test is rebuilt by type name before its own XML and then its attributes are read. Alongside sit
 * helpers for list binding, bore ordering, next-name suggestions, depth conversion and number
 * validation, several of them reading the active project from ProjectManager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Kind of project for the data transfer.
    /// </summary>
    public enum ProjectKind
    {
        Standard,
        AGS3
    }

    /// <summary>
    /// The project file (.solog, XML): writes and reads the models' saved properties, the bores with their samples and test rows.
    /// </summary>
    public static class Parser
    {
        // saved with the project: read and writable, with a [Validator] whose second argument is true
        public static bool IsSaved(PropertyInfo property)
        {
            // Only the attribute declared on the property itself counts (inherit is false); a
            // property without a [Validator] is never saved.
            ValidatorAttribute validator = (ValidatorAttribute)property.GetCustomAttributes(typeof(ValidatorAttribute), false).FirstOrDefault();
            // Nullable types are judged by their underlying type, so an int? or DateTime? passes
            // like int or DateTime; getter and setter are both needed because reading sets the
            // value back.
            return validator != null && validator.SetLastUpdateModel && property.CanRead && property.CanWrite && IsText(Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);

        }

        // the values written as text
        static bool IsText(Type type)
        {
            // Primitives, enums, string, decimal, DateTime, TextDouble and GlobalPosition are the
            // types ToText and FromText turn into attribute text; a property of any other type,
            // such as a list, is not saved.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TextDouble) || type == typeof(GlobalPosition);
        }


        public static string ToText(object value)
        {
            if (value == null) return string.Empty;
            // The "o" round-trip format keeps the DateTime's kind, which FromText restores with
            // RoundtripKind.
            if (value is DateTime) return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            // A TextDouble is written as the text it holds, not as a formatted number, and null
            // text becomes an empty attribute.
            if (value is TextDouble) return ((TextDouble)value).TextValue ?? string.Empty;
            // Invariant culture keeps a point as decimal separator, e.g. 2.5 is written "2.5" on a
            // German system too.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static object FromText(string text, Type type)
        {
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            // Empty text gives an empty TextDouble for TextDouble, the text itself for string, and
            // null for every other type, which TryParseXmlAttribute turns into its default.
            if (string.IsNullOrEmpty(text)) return valueType == typeof(string) ? text : valueType == typeof(TextDouble) ? (object)new TextDouble() : null;

            if (valueType == typeof(string)) return text;
            if (valueType == typeof(TextDouble)) return new TextDouble(text);
            // Enum names are parsed case-sensitively; a name that is no member throws.
            if (valueType.IsEnum) return Enum.Parse(valueType, text);
            if (valueType == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (valueType == typeof(GlobalPosition)) return GlobalPosition.Parse(text);
            // Remaining primitives and decimal, e.g. "12" to int 12 or "0.5" to decimal 0.5; text
            // that does not fit the type throws.
            return Convert.ChangeType(text, valueType, CultureInfo.InvariantCulture);
        }

        public static void WriteProperties(XmlElement element, object model)
        {
            // One attribute per saved property, named after it; a null value is written as an
            // empty attribute.
            foreach (PropertyInfo property in model.GetType().GetProperties()) if (IsSaved(property)) element.SetAttribute(property.Name, ToText(property.GetValue(model)));
        }

        public static void ReadProperties(XmlElement element, object model)
        {
            // A missing or empty attribute is skipped, so the model keeps the value it already has
            // instead of being reset.
            foreach (PropertyInfo property in model.GetType().GetProperties()) if (IsSaved(property) && element.GetAttribute(property.Name) != "") property.SetValue(model, FromText(element.GetAttribute(property.Name), property.PropertyType));
        }

        // a test row: its saved properties, the index of its sample in the bore and the row's own XML
        public static XmlElement TestToXml(XmlDocument document, BaseTest test, int sampleIndex)
        {
            XmlElement element = document.CreateElement("Test");
            element.SetAttribute("Type", test.GetType().Name);
            // The sample is stored as its index in the bore's sample list as the caller passes it;
            // -1 or any index outside the list loads as no sample.
            element.SetAttribute("Sample", sampleIndex.ToString(CultureInfo.InvariantCulture));
            // The row's own XML is added after its properties, so it becomes the element's only
            // child element, which TestFromXml reads back as the first one.
            XmlDocument own = test.ToXml();
            WriteProperties(element, test);
            if (own != null && own.DocumentElement != null) element.AppendChild(document.ImportNode(own.DocumentElement, true));
            return element;
        }

        public static BaseTest TestFromXml(XmlElement element, IList<Sample> samples)
        {
            // The type is looked up by its saved class name in BaseTest's namespace and assembly;
            // with throwOnError true an unknown name throws rather than giving null.
            BaseTest test = (BaseTest)Activator.CreateInstance(typeof(BaseTest).Assembly.GetType(typeof(BaseTest).Namespace + "." + element.GetAttribute("Type"), true));
            // Only the first child element is taken as the row's own XML; it is copied into a
            // document of its own because FromXml takes a whole document.
            XmlElement own = element.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (own != null)
            {
                XmlDocument ownDocument = new XmlDocument();
                ownDocument.AppendChild(ownDocument.ImportNode(own, true));
                test.FromXml(ownDocument);
            }
            // Attributes are read after FromXml, so a saved property value wins over what FromXml
            // set.
            ReadProperties(element, test);
            int sampleIndex = int.Parse(element.GetAttribute("Sample"), CultureInfo.InvariantCulture);
            // An index outside the list, e.g. 5 when three samples are given, leaves the row
            // without a sample.
            test.Sample = sampleIndex >= 0 && sampleIndex < samples.Count ? samples[sampleIndex] : null;
            return test;
        }

        public static XmlDocument ModelToXml(BaseModel model)
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = document.CreateElement(model.GetType().Name);
            WriteProperties(element, model);
            document.AppendChild(element);
            return document;
        }

        public static bool ModelFromXml(BaseModel model, XmlDocument document)
        {
            // The root element must carry the model's runtime type name; otherwise nothing is read
            // and false is returned.
            if (document.DocumentElement == null || document.DocumentElement.Name != model.GetType().Name) return false;
            ReadProperties(document.DocumentElement, model);
            return true;
        }

        public static bool SaveInFile(string path, Project project)
        {
            // The whole XML is written in one call; file errors come out as exceptions, so true is
            // the only value returned.
            File.WriteAllText(path, project.ToXml().OuterXml);
            return true;
        }

        public static T LoadFromFile<T>(string path) where T : BaseModel, new()
        {
            return LoadFromFileContent<T>(File.ReadAllBytes(path));
        }

        public static T LoadFromFileContent<T>(byte[] fileContent) where T : BaseModel, new()
        {
            XmlDocument document = new XmlDocument();
            // Loading from bytes lets the XML declaration or byte order mark choose the encoding.
            document.Load(new MemoryStream(fileContent));
            T model = new T();
            // A file whose content the model does not accept raises InvalidDataException naming
            // the expected type.
            if (!model.FromXml(document)) throw new InvalidDataException("The file is not a " + typeof(T).Name + " file.");
            return model;
        }

        public static ObservableCollection<TextValueItem> EnumAsTextValueItems(Type enumType)
        {
            // One item per enum member, in the order Enum.GetValues gives, which is by underlying
            // value.
            return new ObservableCollection<TextValueItem>(Enum.GetValues(enumType).Cast<Enum>().Select(c => c.ToTextValue()));
        }

        public static ObservableCollection<TextValueItem> TestTypesAvailableAsTextValueItems(TestType testType)
        {
            // StrengthDirectShear lists the direct shear test types; every other test type gets
            // the triaxial ones.
            return EnumAsTextValueItems(testType == TestType.StrengthDirectShear ? typeof(DirectShearTestType) : typeof(TriaxialTestType));
        }

        public static ObservableCollection<TextValueItem> GradedLevelsAvailableAsTextValueItems()
        {
            return EnumAsTextValueItems(typeof(GradedLevel));
        }
    }

    public class SettingData
    {
        public List<string> CustomValueLists { get; set; } = new List<string>();
    }

    public static class BoreTechniquesExtension

    {
        public static string BoreTechniquePrefix(BoreTechniques boreTechniques)
        {
            // HandExcavated bores get "TP", every other technique "BH".
            return boreTechniques == BoreTechniques.HandExcavated ? "TP" : "BH";
        }
    }

    /// <summary>
    /// Sample types per kind of bore, the selected sample, and the project's samples for the duplicate check.
    /// </summary>
    public static class GlobalStandardData
    {
        public static Sample Trench;
        public static Sample Pit;
        public static Sample SelectedSample;

        /// <summary>
        /// Hand-excavated bores offer four fixed types, machine-excavated bores all types but Block
        /// and CoreCutter; each item's value is the member's integer value as text.
        /// </summary>
        public static readonly Dictionary<BoreTechniques, List<TextValueItem>> SampleTypes = new Dictionary<BoreTechniques, List<TextValueItem>>
        {
            { BoreTechniques.HandExcavated, new SampleType[] { SampleType.None, SampleType.Block, SampleType.CoreCutter, SampleType.Bulk }.Select(c => new TextValueItem(c.GetDescription()).SetValue(((int)c).ToString())).ToList() },
            { BoreTechniques.MachineExcavated, Enum.GetValues(typeof(SampleType)).Cast<SampleType>().Where(c => c != SampleType.Block && c != SampleType.CoreCutter).Select(c => new TextValueItem(c.GetDescription()).SetValue(((int)c).ToString())).ToList() }
        };

        /// <summary>
        /// With no active project the list is empty rather than null.
        /// </summary>
        public static IEnumerable<Sample> SampleList => ProjectManager.ActiveProject == null ? Enumerable.Empty<Sample>() : ProjectManager.ActiveProject.Samples;
    }

    public static class DataUtility
    {
        // English unit systems keep depths in feet
        public static TextDouble BoreConvertToMeter(TextDouble depth)
        {
            Setting setting = ProjectManager.ActiveProject == null ? null : ProjectManager.ActiveProject.Setting;
            // psi and ksf count as feet; every other unit system, and no active project, leaves
            // the depth unchanged.
            bool feet = setting != null && (setting.UnitSystem == UnitSystem.psi || setting.UnitSystem == UnitSystem.ksf);
            // E.g. 10 ft becomes 10 × 0.3048 = 3.048 m; a null depth becomes 0, and the given
            // object itself is returned when no conversion is needed.
            return depth == null ? new TextDouble(0.0) : feet ? new TextDouble(depth.DoubleValue * 0.3048) : depth;
        }

        public static T StringToEnum<T>(string text)
        {
            // Empty text gives default(T), which is null for a nullable enum; a nullable T is
            // parsed as its underlying enum.
            return string.IsNullOrEmpty(text) ? default(T) : (T)Enum.Parse(Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), text);
        }

    }

    public static class Commons
    {
        public static bool ValidateCorrectDouble(string propertyName, TextDouble value, out List<string> errorMessage)
        {
            errorMessage = new List<string>();
            // Null, text that is no valid number, NaN and infinity each give one message naming
            // the property.
            if (value == null || !value.IsValid || double.IsNaN(value.DoubleValue) || double.IsInfinity(value.DoubleValue))
                errorMessage.Add(string.Format("{0} is not a correct number.", propertyName));
            return errorMessage.Count == 0;
        }
    }

    public static class ErrorMessage
    {
        public const string GAMMA_W_CANT_NULL = "γw cannot be empty.";
        public const string W_CANT_NULL = "w cannot be empty.";
        public const string PHI_CANT_NULL = "ϕ cannot be empty.";
        public const string C_CANT_NULL = "c cannot be empty.";
        public const string CS_CANT_NULL = "Cs cannot be empty.";
        public const string CC_CANT_NULL = "Cc cannot be empty.";
        public const string PP_C_CANT_NULL = "P'c cannot be empty.";
    }

    public static class PropertyValidation
    {
        // a property to validate (first argument of its [Validator]) must hold a correct number when it holds one (null: not given)
        public static List<string> Validate(object value, Dictionary<string, ValidatorAttribute> validatorAttributes, string propertyName)
        {
            List<string> errors = new List<string>();
            ValidatorAttribute validator;
            // Only a TextDouble whose text is no valid number fails, and only when the property's
            // [Validator] has Validator set; null or any other type gives no error.
            if (validatorAttributes.TryGetValue(propertyName, out validator) && validator.Validator && value is TextDouble && !((TextDouble)value).IsValid)
                errors.Add(string.Format("{0} is not a correct number.", propertyName));
            return errors;
        }

        public static bool ValidateTotal(Dictionary<string, List<string>> errors, string propertyName, object value)
        {
            List<string> propertyErrors;
            // True when the property already has at least one error in the given map.
            return errors.TryGetValue(propertyName, out propertyErrors) && propertyErrors != null && propertyErrors.Count > 0;
        }
    }

    public static class XmlExtension
    {
        public static XmlElement CreateEntryXml(XmlDocument document, string name, object value = null)
        {
            XmlElement element = document.CreateElement(name);
            string text = Parser.ToText(value);
            // No text node is added for empty text, so a null value gives an empty element.
            if (text.Length > 0) element.AppendChild(document.CreateTextNode(text));
            return element;
        }
    }

    public static class XmlExtensions
    {
        public static string ReplacePoint(string text)
        {
            // Every comma becomes a point, e.g. "1,5" gives "1.5".
            return text.Replace(',', '.');
        }
    }

    public static class XLinqModelHelper
    {
        public static Func<IEnumerable<T>, IEnumerable<T>> Ordering<T>(ListSortDirection direction, PropertyDescriptor property)
        {
            // The sort runs when the returned function is applied, reading the property through
            // its descriptor for each item; equal items keep their order.
            return items => direction == ListSortDirection.Ascending ? items.OrderBy(c => property.GetValue(c)) : items.OrderByDescending(c => property.GetValue(c));
        }
    }

    public static class ModelExtensions
    {
        // the rows of one kind of a bore: adding or removing here adds or removes them in the bore's TestList
        public static ObservableCollection<T> ToNonNullObservableCollection<T>(this IEnumerable<T> items, Bore bore) where T : BaseTest
        {
            // Null rows are dropped.
            ObservableCollection<T> collection = new ObservableCollection<T>(items.Where(c => c != null));
            // The handler keeps the bore's TestList in step with the collection: removed rows
            // leave it, added rows join it once.
            collection.CollectionChanged += (sender, e) =>
            {
                if (e.OldItems != null) foreach (T item in e.OldItems) bore.TestList.Remove(item);
                // A Reset, as Clear raises, carries no OldItems, so rows of type T in the TestList
                // that the collection no longer holds are removed instead; ToList copies them
                // first because TestList changes inside the loop.
                if (e.Action.ToString() == "Reset") foreach (T item in bore.TestList.OfType<T>().Where(c => !collection.Contains(c)).ToList()) bore.TestList.Remove(item); // a clear tells no old rows
                // The Contains check keeps a row already in the TestList from being added twice.
                if (e.NewItems != null) foreach (T item in e.NewItems) if (!bore.TestList.Contains(item)) bore.TestList.Add(item);
            };
            return collection;
        }

        public static void ForEach<T>(this ObservableCollection<T> items, Action<T> action)
        {
            // Iterating over a copy lets the action add or remove items of the collection.
            foreach (T item in items.ToList()) action(item);
        }

        public static void MoveItemUp(this List<Bore> bores, Bore bore)
        {
            MoveItem(bore, true);
        }

        public static void MoveItemDown(this List<Bore> bores, Bore bore)
        {
            MoveItem(bore, false);
        }

        // the bore trades its priority order with its neighbour of the same technique, and its place in the project's bore list
        static void MoveItem(Bore bore, bool up)
        {
            // A bore with no project is left in place.
            if (bore == null || bore.Project == null) return;
            // The old priority order is kept to find the neighbour: after ChangePriorityOrder it
            // is the other bore of the same technique that holds this value.
            int priorityOrder = bore.PriorityOrder;
            bore.Project.ChangePriorityOrder(bore, up);
            Bore neighbour = bore.Project.BoreList.FirstOrDefault(c => c != bore && c.BoreTechniques == bore.BoreTechniques && c.PriorityOrder == priorityOrder);
            // The bore is then moved to the neighbour's index in the BoreList so the list order
            // follows; when no bore holds the old value nothing is moved.
            if (neighbour != null) bore.Project.BoreList.Move(bore.Project.BoreList.IndexOf(bore), bore.Project.BoreList.IndexOf(neighbour));
        }


        // "BH9" -> "BH10"
        public static string SuggestNextName(this string name)
        {
            // Trailing digits are the number, e.g. "BH9" gives prefix "BH" and number "9", so
            // "BH10"; a name without digits gets 1 ("BH" gives "BH1"), and null counts as empty,
            // giving "1".
            string prefix = (name ?? string.Empty).TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            string number = (name ?? string.Empty).Substring(prefix.Length);
            // Leading zeros are lost, e.g. "BH007" gives "BH8"; more digits than a long holds make
            // long.Parse throw.
            return prefix + (number.Length == 0 ? 1 : long.Parse(number) + 1);
        }

        public static bool IsEmptyOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static byte[] GetBytes(this string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        public static string ConvertToHexString(this byte[] bytes)
        {
            // Two uppercase hex digits per byte, e.g. the UTF-8 bytes of "A" give "41".
            return Convert.ToHexString(bytes);
        }

        // one item: its element; its saved properties as child elements
        public static XmlDocument ToXml<T>(this List<T> items)
        {
            XmlDocument document = new XmlDocument();
            // A single item becomes the document element itself; none or several are wrapped in an
            // element named "ArrayOf" plus the type name.
            XmlNode root = items.Count == 1 ? (XmlNode)document : document.AppendChild(document.CreateElement("ArrayOf" + typeof(T).Name));
            foreach (T item in items)
            {
                XmlElement element = (XmlElement)root.AppendChild(document.CreateElement(typeof(T).Name));
                // Each saved property is a child element with its value as text, unlike
                // WriteProperties, which uses attributes.
                foreach (PropertyInfo property in typeof(T).GetProperties()) if (Parser.IsSaved(property)) element.AppendChild(XmlExtension.CreateEntryXml(document, property.Name, property.GetValue(item)));
            }
            return document;
        }

        public static T TryParseXmlAttribute<T>(this XmlAttributeCollection attributes, string name, T defaultValue = default(T))
        {
            XmlAttribute attribute = attributes[name];
            // A missing attribute, or empty text that FromText turns into null, gives
            // defaultValue.
            object value = attribute == null ? null : Parser.FromText(attribute.Value, typeof(T));
            return value == null ? defaultValue : (T)value;
        }

        public static string XmlSerialize(this GlobalPosition? position)
        {
            // No position gives an empty string.
            return position.HasValue ? position.Value.ToString() : string.Empty;
        }

        public static string ToXmlString(this object value, XmlDocument document)

        {
            return Parser.ToText(value);
        }
    }
}
