/*
 * Holds a named, serializable collection of Journey items and passes on value-change events.
 * Subscribers to ValueChanged are kept locally and also subscribed deep into the journeys
 * collection. Replacing Journeys raises PropertyChanged and then calls ValueChanged. A
 * CollectionChanged handler calls AssignIndexes(1) on the journeys; it is attached by the name
 * constructor, after deserialization and in Clone.
 */
using System;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Runtime.Serialization;
using FENVORIX;
using FEMModelUI;
using GUIT;
using HdbkBoilerRm;
using CommonT;
using GBSteelS;
using GBConcreteS;

namespace ModelData {
	[Serializable]
	public class Route : BusinessBase, IValueChanged {
		#region ConstantField
		/// <summary>
		/// Written as "Version" and checked by CheckVersion when a route is read back.
		/// </summary>
		[NonSerialized]
		private const int _version = 0;
		#endregion // ConstantField

		#region Property
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// 安全 GetObjectData(info, context)
			base.GetObjectData(info, context);

			info.AddValue("Version", _version);
			info.AddValue("_name", _name);
			info.AddValue("_journeys", _journeys);
		}

		/// <summary>
		/// MemberwiseClone copies the _valueChanged delegate and the _journeys reference. Assigning
		/// a deep copy through the Journeys setter raises the clone's notifications, which invoke
		/// the copied handlers. The collection handler and the deep subscriptions are then attached
		/// to the new collection.
		/// </summary>
		public Route Clone() {
			Route melement = (Route)MemberwiseClone();
			melement.Journeys = _journeys.CloneDeep();
			melement.SubscribeJourneysChangedHandler();
			if(melement._valueChanged != null) {
				// Each handler copied from the original is subscribed deep into the cloned
				// journeys, so changes inside the copy reach the same subscribers.
				foreach(Action handler in melement._valueChanged.GetInvocationList()) {
					melement._journeys.SubscribeValueChangedDeepHandler(handler);
				}
			}
			return melement;
		}

		private string _name;
		public string Name {
			get { return _name; }
			set {
				if(value != _name) {
					_name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		private BusinessCollection<Journey> _journeys;
		public BusinessCollection<Journey> Journeys {
			get { return _journeys; }
			set {
				if(!object.ReferenceEquals(value, _journeys)) {
					_journeys = value;
					NotifyPropertyChanged("Journeys");

					// Raised after the swap, so handlers see the new collection.
					HandleValueChanged();
				}
			}
		}
		#endregion // Property

		#region IValueChanged,增加,删除的事件
		private event Action _valueChanged;
		public event Action ValueChanged {
			add {
				_valueChanged += value;
				// Needs _journeys to be set; the parameterless constructor leaves it null, so
				// subscribing before Journeys is assigned would fail here.
				_journeys.SubscribeValueChangedDeepHandler(value);
			}
			remove {
				_valueChanged -= value;
				_journeys.UnsubscribeValueChangedDeepHandler(value);
			}
		}
		/// <summary>处理ValueChanged事件,逐层向上传递</summary>
		protected void HandleValueChanged() {
			if(_valueChanged != null) {
				_valueChanged();
			}
		}
		#endregion // IValueChanged

		#region Constructor
		public Route(string name) {
			_name = name;
			_journeys = new BusinessCollection<Journey>();
			SubscribeJourneysChangedHandler();
		}

		/// <summary>
		/// Leaves _journeys null and attaches no collection handler.
		/// </summary>
		public Route() {
		}
		/// <summary>OnDeserialized 订阅CollectionChanged事件</summary>
		protected Route(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// 兼容性 检查版本号
			CheckVersion(info, "Version", _version);

			// The empty string is there only so GetType() can supply the string type to GetValue;
			// the stored name then replaces it.
			_name = string.Empty;
			_name = (string)info.GetValue("_name", _name.GetType());

			_journeys = new BusinessCollection<Journey>();
			_journeys = (BusinessCollection<Journey>)info.GetValue("_journeys", _journeys.GetType());
		}
		/// <summary>
		/// Runs once deserialization is complete. The constructor does not attach the collection
		/// handler, so it is attached here.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext sc) {
			SubscribeJourneysChangedHandler();
		}
		private void SubscribeJourneysChangedHandler() {
			// An anonymous delegate cannot be removed later, and each call adds another handler to
			// the collection.
			_journeys.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e) {
				_journeys.AssignIndexes(1);
			};
		}
		#endregion Constructor
	}
}
