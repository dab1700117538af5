/*
 * Keeps an in-memory list of notification items, each tying an object and property name to a
 * value, type, message and top flag. AddNotify only appends; subscribers hear nothing until
 * RaiseCollectionChangedEvent is called separately. Lookups match items by reference equality on
 * the object, group them by property name and keep the last-added item per property. Removal
 * rebuilds the list without the given object's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoLia.Shared
{
    /// <summary>
    /// 通知項目
    /// </summary>
    public class NotificationItem
    {
        /// <summary>
        /// オブジェクト
        /// </summary>
        public object Object { get; set; }

        /// <summary>
        /// プロパティ名
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Copied unchanged from AddNotify's argument; nothing here reads or checks it.
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// 通知するメッセージ
        /// </summary>
        public string NotificationMessage { get; set; }

        /// <summary>
        /// 前面に配置するか
        /// </summary>
        public bool IsTop { get; set; } = true;
    }

    /// <summary>
    /// Carries one NotificationItem to handlers.
    /// </summary>
    public class NotificationItemEventArgs : EventArgs
    {
        /// <summary>
        /// 現在の値を含むNotificationItemオブジェクト
        /// </summary>
        public NotificationItem NotificationItem { get; set; }

        /// <summary>
        /// 通知項目イベント引数
        /// </summary>
        /// <param name="notificationItem">現在の値を含むNotificationItemオブジェクト</param>
        public NotificationItemEventArgs(NotificationItem notificationItem)
        {
            // Stores the reference as given; a null item is accepted.
            NotificationItem = notificationItem;
        }
    }

    /// <summary>
    /// 通知コレクション
    /// </summary>
    public class NotificationCollection
    {
        #region メンバ変数
        /// <summary>
        /// ノーティフィケーションコレクション
        /// </summary>
        List<NotificationItem> notificationCollection;
        #endregion

        #region イベント
        /// <summary>
        /// コレクション変更イベント
        /// </summary>
        public event CollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// コレクション変更イベントハンドラ
        /// </summary>
        public delegate void CollectionChangedEventHandler(object sender, EventArgs e);
        #endregion

        #region メソッド
        /// <summary>
        /// コレクションに通知を登録
        /// </summary>
        public void AddNotify(object obj, string propertyName, object value, NotificationType notificationType, string notificationMessage, bool isTop)
        {
            // A new item per call, so adding the same object and property twice keeps both entries
            // in the list.
            NotificationItem Notify = new NotificationItem();
            Notify.Object = obj;
            Notify.PropertyName = propertyName;
            Notify.Value = value;
            Notify.NotificationType = notificationType;
            Notify.NotificationMessage = notificationMessage;
            Notify.IsTop = isTop;

            // リストに追加
            notificationCollection.Add(Notify);
        }

        /// <summary>
        /// コレクションにある通知を発行
        /// </summary>
        public void RaiseCollectionChangedEvent(object obj)
        {
            // Reading the event into a local first means an unsubscribe after the null check
            // cannot make the invoke fail.
            var eventHandler = CollectionChanged;
            // The given obj is passed as sender, not this collection.
            eventHandler?.Invoke(obj, EventArgs.Empty);
        }
        #endregion        

        #region メソッド
        /// <summary>
        /// 指定されたObjectの通知項目マップ
        /// </summary>
        /// <param name="allNotification">指定オブジェクトですべての通知情報を有しているか</param>
        public Dictionary<string, NotificationItem> SpecifiedObjectNotificationDictionary(object obj, bool allNotification = false)
        {
            // For example, two items for property "A" added in order v1 then v2 give a dictionary
            // entry "A" mapped to v2 in either branch. A null PropertyName makes ToDictionary
            // throw.
            if (allNotification)
            {
                // すべての通知情報を含んでいるもの
                return notificationCollection.Where(ni => ni.Object == obj).GroupBy(ni => ni.PropertyName).ToDictionary(g => g.Key, g => g.Last());
            }
            else
            {
                // プロパティごとに登録されているもの
                var newItems = from ni in notificationCollection
                               where ni.Object == obj
                               group ni by ni.PropertyName into r
                               select r.Last();
                // Keys come from each kept item's PropertyName, which is unique after grouping.
                return newItems.ToDictionary(ni => ni.PropertyName);
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// 指定されたオブジェクトを消去する
        /// </summary>
        public void RemoveSpecifiedObjectNotification(object obj)
        {
            // Assigns a new list rather than editing in place, so dictionaries returned earlier
            // stay as they were.
            notificationCollection = (from ni in notificationCollection where ni.Object != obj select ni).ToList();
        }
        #endregion
        public NotificationCollection()
            : base()
        {
            // AddNotify and all lookups rely on this list existing.
            this.notificationCollection = new List<NotificationItem>();
        }
    }
}
