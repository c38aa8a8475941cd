/*
 * Keeps a CheckedListBox in step with a [Flags] enum property of another object, found by name
 * through reflection. The list gets one item per enum name, checked when all of that name's bits
 * are set in the property. Checking or unchecking an item sets or clears those bits in the
 * property. Every other item is then reread, since names can share bits. The bit arithmetic uses
 * the enum's underlying integer type, picked once from its TypeCode.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Foundation.Imaging;
using System.Drawing.Design;

namespace Foundation.Forms {
	public class EnumBinding {
		CheckedListBox _control;
		Type _type;
		/// <summary>
		/// Selects which integer width the indexer does its bit tests in.
		/// </summary>
		TypeCode _typeCode;
		object _source;
		PropertyInfo _pInfo;

		/// <summary>
		/// Throws ArgumentException when the property is missing, is not an enum, or its enum lacks
		/// FlagsAttribute.
		/// </summary>
		public EnumBinding(String property, object source, CheckedListBox control) {
			_pInfo = source.GetType().GetProperty(property);
			if (_pInfo == null) {
				throw new ArgumentException("Property \""+property+"\" not found in \""+source.ToString()+"\"");
			}
			_type = _pInfo.PropertyType;
			if (!_type.IsEnum) {
				throw new ArgumentException("Property must be of Enum type");
			}
			_typeCode = Type.GetTypeCode(Enum.GetUnderlyingType(_type));
			_source = source;
			_control = control;
			if (!Attribute.IsDefined(_type, typeof(FlagsAttribute)))
				throw new ArgumentException("Enum must have the FlagsAttribute set");
			// Filling before ItemCheck is hooked keeps the initial checked states from being
			// written back through the indexer.
			FillControl();
			_control.ItemCheck += new ItemCheckEventHandler(CheckedListBoxItemCheck);
		}

		public void FillControl() {
			_control.BeginUpdate();
			_control.Items.Clear();
			foreach (string name in Enum.GetNames(_type))
				_control.Items.Add(name, this[name]);
			_control.EndUpdate();

		}

		/// <summary>
		/// An unknown name reads as false. A name whose value is 0 always reads as true, since x
		/// &amp; 0 == 0. For example, with Read=1, Write=2, ReadWrite=3 and a property value of 1,
		/// Read is true and ReadWrite is false, because 1 &amp; 3 = 1, not 3.
		/// </summary>
		public bool this[String name] {
			get {
				object value;
				try {
					value =  Enum.Parse(_type, name);
				} catch {
					return false;
				}
				object val = Enum.ToObject(_type, _pInfo.GetValue(_source, null));
				switch (_typeCode) {
					case TypeCode.Byte:
					case TypeCode.SByte:
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
						// Byte through Int32 enums are all widened to int for the test.
						return ((Convert.ToInt32(val) & Convert.ToInt32(value)) == Convert.ToInt32(value));
					case TypeCode.UInt32:
						return (((uint)val & (uint)value) == (uint)value);
					case TypeCode.Int64:
						return (((long)val & (long)value) == (long)value);
					case TypeCode.UInt64:
						return (((ulong)val & (ulong)value) == (ulong)value);
				}
				return false;
			}
			// Sets the name's bits with OR, or clears them with AND NOT, on the current property
			// value. Unknown names are ignored. For example, clearing ReadWrite from 3 leaves 0,
			// so Read and Write also uncheck in the loop below.
			set {
				object oldval = _pInfo.GetValue(_source, null);
				object val;
				try {
					val = Enum.Parse(_type, name);
				} catch {
					return;
				}
				switch (_typeCode) {
					case TypeCode.Byte:
					case TypeCode.SByte:
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
						int intnewval = (value) ? (Convert.ToInt32(oldval) | Convert.ToInt32(val)) : (Convert.ToInt32(oldval) & ~Convert.ToInt32(val));
						_pInfo.SetValue(_source, Enum.ToObject(_type, intnewval), null);
						break;
					case TypeCode.UInt32:
						uint uintnewval = (value) ? ((uint)oldval | (uint)val) : ((uint)oldval & ~(uint)val);
						_pInfo.SetValue(_source, Enum.ToObject(_type, uintnewval), null);
						break;
					case TypeCode.Int64:
						long lngnewval = (value) ? ((long)oldval | (long)val) : ((long)oldval & ~(long)val);
						_pInfo.SetValue(_source, Enum.ToObject(_type, lngnewval), null);
						break;
					case TypeCode.UInt64:
						ulong ulngnewval = (value) ? ((ulong)oldval | (ulong)val) : ((ulong)oldval & ~(ulong)val);
						_pInfo.SetValue(_source, Enum.ToObject(_type, ulngnewval), null);
						break;
					default :
						return;						
				}
				int index  = _control.FindStringExact(name);
				// Unhooked so the SetItemChecked calls below don't re-enter this setter; it is
				// rehooked at the end.
				_control.ItemCheck -= new ItemCheckEventHandler(CheckedListBoxItemCheck);
				if (index != -1) {
					_control.SetItemChecked(index, value);
				}
				// Other items are reread from the property, because names with overlapping bits
				// change together.
				for (int i = 0; i < _control.Items.Count; i++) {
					if (i != index)
						_control.SetItemChecked(i, this[_control.Items[i].ToString()]);
				}
				_control.ItemCheck += new ItemCheckEventHandler(CheckedListBoxItemCheck);
			}
		}

		private void CheckedListBoxItemCheck(object sender, ItemCheckEventArgs e) {
			// ItemCheck is raised before the item's state changes, so the new state comes from
			// NewValue, not from the list.
			this[_control.Items[e.Index].ToString()] = e.NewValue == CheckState.Checked;
		}
	}
}
