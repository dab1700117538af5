using System.ComponentModel;
using System.Collections.Generic; using IxvoLia.Shared; using System.Reflection; using System;
using System.Xml;
namespace IxvoLia.Model { [Serializable]
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private DelegateCommand _DeleteCommand;
        private DelegateCommand _InsertCommand;
        public static NotificationCollection _MasterNotificationCollection = null;
	public NotificationCollection MasterNotificationCollection { get { return null; } set {  } } public Dictionary<string, NotificationItem> NotificationItemList { get { return null; } }
        internal virtual void NotifyPropertyChanged(params string[] propertyNames) { }
        public virtual void ValidateModel(string propertyName) { }
        public virtual bool ValidateModelTotal() { return true; }
        protected XmlNode CreateNode(XmlDocument document, string name, string value, bool encoing) { return null; }
        public virtual XmlDocument ToXml() { return null; } public virtual bool FromXml(XmlDocument xmlDocument) { return true; }
        public DelegateCommand DeleteCommand { get { return null; } set {  } }
        public DelegateCommand InsertCommand { get { return null; } set {  } }
        public virtual void DeleteItem(BaseModel itemToBeDeleted, bool confirmation = true) { } public virtual void InsertItem(BaseModel itemToBeInserted) { }
        private void ExecuteDelete(object parameter) { }
        private void ExecuteInsert(object parameter) { }
    }
}
