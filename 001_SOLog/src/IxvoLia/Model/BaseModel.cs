/*
 * Base for models that raise PropertyChanged, validate their own properties and expose delete and
 * insert commands. Validation goes from ValidateModel or ValidateModelTotal to ValidateProperties.
 * That method finds the [Validator] properties in a per-type cache shared by all instances, passes
 * each value to PropertyValidation.Validate and stores the result in errors by property name.
 * SetPropertyValue and SetErrors both notify views. The commands forward to DeleteItem and
 * InsertItem, which do nothing here, and notifications go to one static collection that every
 * model shares.
 */
using System.ComponentModel;
using System.Collections.Generic; using IxvoLia.Shared; using System.Reflection; using System;
using System.Xml;
using System.Linq;
using System.Runtime.CompilerServices;
namespace IxvoLia.Model { [Serializable]
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private DelegateCommand _DeleteCommand;
        private DelegateCommand _InsertCommand;
        public static NotificationCollection _MasterNotificationCollection = null;
	/// <summary>
	/// The collection is created on first use and is static, so all models see the same one, and
	/// setting it through any instance replaces it for all of them; NotificationItemList returns
	/// this object's entries from it.
	/// </summary>
	public NotificationCollection MasterNotificationCollection { get { return _MasterNotificationCollection ?? (_MasterNotificationCollection = new NotificationCollection()); } set { _MasterNotificationCollection = value; } } public Dictionary<string, NotificationItem> NotificationItemList { get { return MasterNotificationCollection.SpecifiedObjectNotificationDictionary(this); } }
        /// <summary>
        /// Raises one event per name, in the given order; with no subscribers nothing happens.
        /// </summary>
        internal virtual void NotifyPropertyChanged(params string[] propertyNames) { foreach (string propertyName in propertyNames) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        public virtual void ValidateModel(string propertyName) { ValidateProperties(propertyName); }
        /// <summary>
        /// Validates every property first, then returns true only when each stored list is null or
        /// empty, including lists stored earlier through SetErrors; with no entries at all it
        /// returns true.
        /// </summary>
        public virtual bool ValidateModelTotal() { ValidateProperties(string.Empty); return errors.Values.All(c => c == null || c.Count == 0); }
        /// <summary>
        /// With encoing true the value goes into a CDATA section, kept as written; otherwise it
        /// goes into a text node, whose markup characters are escaped when written.
        /// </summary>
        protected XmlNode CreateNode(XmlDocument document, string name, string value, bool encoing) { XmlElement node = document.CreateElement(name); node.AppendChild(encoing ? (XmlNode)document.CreateCDataSection(value) : document.CreateTextNode(value)); return node; }
        public virtual XmlDocument ToXml() { return Parser.ModelToXml(this); } public virtual bool FromXml(XmlDocument xmlDocument) { return Parser.ModelFromXml(this, xmlDocument); }
        public DelegateCommand DeleteCommand { get { return _DeleteCommand ?? (_DeleteCommand = new DelegateCommand(ExecuteDelete)); } set { _DeleteCommand = value; } }
        public DelegateCommand InsertCommand { get { return _InsertCommand ?? (_InsertCommand = new DelegateCommand(ExecuteInsert)); } set { _InsertCommand = value; } }
        public virtual void DeleteItem(BaseModel itemToBeDeleted, bool confirmation = true) { } public virtual void InsertItem(BaseModel itemToBeInserted) { }
        /// <summary>
        /// A parameter that is not a BaseModel reaches DeleteItem as null, and confirmation stays
        /// at its default of true.
        /// </summary>
        private void ExecuteDelete(object parameter) { DeleteItem(parameter as BaseModel); }
        private void ExecuteInsert(object parameter) { InsertItem(parameter as BaseModel); }

        /// <summary>Errors of the properties by name, and the [Validator] of each property of this model.</summary>
        protected Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by the runtime type and shared by all instances; the lock in
        /// validatorAttributesCache guards it.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, ValidatorAttribute>> _ValidatorAttributes = new Dictionary<Type, Dictionary<string, ValidatorAttribute>>();

        protected Dictionary<string, ValidatorAttribute> validatorAttributesCache
        {
            get
            {
                lock (_ValidatorAttributes)
                {
                    Dictionary<string, ValidatorAttribute> attributes;
                    if (!_ValidatorAttributes.TryGetValue(GetType(), out attributes))
                    {
                        // Built once per type. GroupBy keeps one entry per property name, so when
                        // a derived class hides a property with new, both share a name and the
                        // attribute of the first one found is used.
                        attributes = GetType().GetProperties().Where(c => c.IsDefined(typeof(ValidatorAttribute), true)).GroupBy(c => c.Name).ToDictionary(c => c.Key, c => (ValidatorAttribute)Attribute.GetCustomAttribute(c.First(), typeof(ValidatorAttribute)));
                        _ValidatorAttributes[GetType()] = attributes;
                    }
                    return attributes;
                }
            }
        }

        /// <summary>Runs the [Validator] rules of one property (all when empty) into errors.</summary>
        private void ValidateProperties(string propertyName)
        {
            // An empty name validates every property with a cached attribute; a name that has no
            // attribute leaves errors unchanged.
            foreach (PropertyInfo property in GetType().GetProperties())
                if ((string.IsNullOrEmpty(propertyName) || property.Name == propertyName) && validatorAttributesCache.ContainsKey(property.Name))
                    errors[property.Name] = PropertyValidation.Validate(property.GetValue(this), validatorAttributesCache, property.Name);
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>Sets the field and tells the views; false when the value did not change.</summary>
        protected bool SetPropertyValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values return before the assignment, so assigning the same value twice raises
            // no second event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        public void ValidateModel()
        {
            ValidateModel(string.Empty);
        }

        public void SetErrors(string propertyName, List<string> propertyErrors)
        {
            // Replaces any list stored for that name; the notification that follows lets bound
            // views read it again.
            errors[propertyName] = propertyErrors;
            NotifyPropertyChanged(propertyName);
        }

        public void AddNotification(string message, NotificationType notificationType, string key)
        {
            // Records the message against this object under key, then calls
            // RaiseCollectionChangedEvent for this object.
            MasterNotificationCollection.AddNotify(this, key, null, notificationType, message, true);
            MasterNotificationCollection.RaiseCollectionChangedEvent(this);
        }
    }
}
