using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Foundation;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// The property that could refer to a single value of a domain through a domain writer and a stream.
    /// </summary>
    public class Property
    {
        #region Attributes enumeration

        [Flags]
        internal enum Attributes : short
        {
            /// <summary>
            /// Should have value of zero (0).
            /// Indicates that the property is owned by the device. Clients are not expected to modify this property.
            /// </summary>
            OwnerDevice = 0x0,

            /// <summary>
            /// Indicates that the property is owned by the client. This device is not expected to modify this property.
            /// </summary>
            OwnerClient = 0x2000,

            /// <summary>
            /// Indicates that the property is owned by both the client and the device.
            /// </summary>
            OwnerShared = 0x4000,

            /// <summary>
            /// Indicates that the property has its value stored in a Domain Writer and that the value will be
            /// loaded accordingly.
            /// </summary>
            WillBeSaved = 0x1000
        }

        #endregion

        private readonly short key;
        private Value value;
        private readonly string name;
        private bool isDirty;
        private bool needsUpdate;
        private readonly bool isRelevant;

        private readonly byte declaredTypeCode;

        // This attribute of the property represents the status of the property
        // returned from the Get Properties operation
        private GetPropertiesResponse.PropertyStatusCode getPropertyStatusCode;

        /// <summary>
        /// Occurs after the value has been updated with the info read from the stream.
        /// </summary>
        public event EventHandler Updated;

        /// <summary>
        /// Occurs after the value has been committed to the stream.
        /// </summary>
        public event EventHandler Committed;

        /// <summary>
        /// Occurs after the value has been updated locally, but before the value has been committed to the stream.
        /// </summary>
        public event EventHandler Dirty;

        /// <summary>
        /// Occurs after the property has become perceived as being outdated (needing update).
        /// </summary>
        public event EventHandler Outdated;

        /// <summary>
        /// Occurs after the value is committed, updated, or changed locally.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Initializes a new instance of the <see cref="Property"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="name">Name of the property.</param>
        /// <param name="typeCode">Type of the value.</param>
        public Property(short key, String name, byte typeCode)
        {
            // The key also carries the attribute bits read by WillBeSaved and IsWritable, so it
            // cannot change after construction.
            this.key = key;
            this.name = name;
            declaredTypeCode = typeCode;
            // Starts from the default for the declared type, so the typed getters work before any
            // value is read from the stream.
            value = ValueFactory.ConstructDefaultValue(typeCode);

            isDirty = false;
            // A new property has never been read from the device, so it starts out of date; this
            // assignment bypasses the setter and raises no Outdated event.
            needsUpdate = true;
            isRelevant = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Property"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="name">Name of the property.</param>
        /// <param name="typeCode">Type of the value.</param>
        /// <param name="isRelevant">if set to <c>true</c> [is relevant].</param>
        public Property(short key, String name, byte typeCode, bool isRelevant)
          : this(key, name, typeCode)
        {
            this.isRelevant = isRelevant;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public short Key
        {
            get { return key; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public Value Value
        {
            get { return value; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Assigning an equal value is a no-op: the property stays clean and no Dirty or
                // Changed event is raised.
                if (!value.IsEqualTo(this.value))
                {
                    this.value = value;
                    // A local change marks the value as uncommitted, and since the local copy is
                    // now the newest, it is no longer treated as outdated.
                    isDirty = true;
                    NeedsUpdate = false;

                    // Dirty is raised before Changed, so Dirty handlers see the state before
                    // general change listeners run.
                    OnDirty(EventArgs.Empty);
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as int32.
        /// </summary>
        /// <value>The value as int32.</value>
        public virtual int ValueAsInt32
        {
            get
            {
                // ValueWithTypeCode throws on a type mismatch, so the cast below yields null only
                // if a value of another class carries this type code.
                var result = (ValueWithTypeCode(Int32Value.Int32TypeCode) as Int32Value);

                return result.Value;
            }

            // Unlike Update, this setter does not check the type code, so writing through the
            // wrong typed setter replaces the value with another type.
            set { Value = new Int32Value(value); }
        }

        /// <summary>
        /// Gets or sets the value as int64.
        /// </summary>
        /// <value>The value as int64.</value>
        public virtual long ValueAsInt64
        {
            get
            {
                var result = (ValueWithTypeCode(Int64Value.Int64TypeCode) as Int64Value);

                return result.Value;
            }

            set { Value = new Int64Value(value); }
        }

        /// <summary>
        /// Gets or sets the value as float.
        /// </summary>
        /// <value>The value as float.</value>
        public virtual float ValueAsFloat
        {
            get
            {
                var result = (ValueWithTypeCode(FloatValue.FloatTypeCode) as FloatValue);

                return result.Value;
            }

            set { Value = new FloatValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as double.
        /// </summary>
        /// <value>The value as double.</value>
        public virtual double ValueAsDouble
        {
            get
            {
                var result = (ValueWithTypeCode(DoubleValue.DoubleTypeCode) as DoubleValue);

                return result.Value;
            }

            set { Value = new DoubleValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as string.
        /// </summary>
        /// <value>The value as string.</value>
        public virtual string ValueAsString
        {
            get
            {
                var result = (ValueWithTypeCode(StringValue.StringTypeCode) as StringValue);

                return result.Value;
            }

            set { Value = new StringValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as int32 array.
        /// </summary>
        /// <value>The value as int32 array.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual int[] ValueAsInt32Array
        {
            get
            {
                var result = (ValueWithTypeCode(Int32ArrayValue.Int32ArrayTypeCode) as Int32ArrayValue);

                return result.Value;
            }

            set { Value = new Int32ArrayValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as int32 tuple array.
        /// </summary>
        /// <value>The value as int32 tuple array.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual int[,] ValueAsInt32TupleArray
        {
            get
            {
                var result = (ValueWithTypeCode(Int32TupleArrayValue.Int32TupleArrayTypeCode) as Int32TupleArrayValue);

                return result.Value;
            }

            set { Value = new Int32TupleArrayValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as string array.
        /// </summary>
        /// <value>The value as string array.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual string[] ValueAsStringArray
        {
            get
            {
                var result = (ValueWithTypeCode(StringArrayValue.StringArrayTypeCode) as StringArrayValue);

                return result.Value;
            }

            set { Value = new StringArrayValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as point.
        /// </summary>
        /// <value>The value as point.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual Point ValueAsPoint
        {
            get
            {
                PointValue result = (ValueWithTypeCode(PointValue.PointTypeCode) as PointValue);

                return result.Value;
            }

            set { Value = new PointValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as position.
        /// </summary>
        /// <value>The value as position.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual Position ValueAsPosition
        {
            get
            {
                PositionValue result = (ValueWithTypeCode(PositionValue.PositionTypeCode) as PositionValue);

                return result.Value;
            }

            set { Value = new PositionValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as line.
        /// </summary>
        /// <value>The value as line.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual Position ValueAsLine
        {
            get
            {
                LineValue result = (ValueWithTypeCode(LineValue.LineTypeCode) as LineValue);

                return result.Value;
            }

            set { Value = new LineValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as circle.
        /// </summary>
        /// <value>The value as circle.</value>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual Circle ValueAsCircle
        {
            get
            {
                CircleValue result = ValueWithTypeCode(CircleValue.CircleTypeCode) as CircleValue;

                return result.Value;
            }

            set { Value = new CircleValue(value); }
        }

        /// <summary>
        /// Gets or sets the value as a list of user entries.
        /// </summary>
        /// <value>The value as list of UserEntry.</value>
        /// <exception cref="System.ArgumentException">
        /// If the type code of the value is not <see cref="UserListValue.UserListTypeCode"/>.
        /// </exception>
        public virtual List<UserEntry> ValueAsUserList
        {
            get
            {
                UserListValue result = ValueWithTypeCode(UserListValue.UserListTypeCode) as UserListValue;

                return result.Value;
            }

            set { Value = new UserListValue(value); }
        }

        /// <summary>
        /// Returns the value of this property if its type code is the same as the specified one.
        /// </summary>
        /// <param name="typeCode">The type code.</param>
        /// <returns>The value.</returns>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public virtual Value ValueWithTypeCode(byte typeCode)
        {
            // The check is against the declared type code, not the type of the current value.
            if (DeclaredTypeCode != typeCode)
            {
                throw new ArgumentException(ResourceUtils.GetString(this, Resources.ErrorPropertyTypeMismatch), "typeCode");
            }

            return Value;
        }

        /// <summary>
        /// Asserts that the specified value is of the same type as the <see cref="Value"/> and updates it.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.ArgumentNullException"/>
        public void Update(Value value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Equality here uses Equals, while the Value setter uses IsEqualTo; an unchanged value
            // raises no events.
            if (!value.Equals(this.value))
            {
                // A value read from the stream must keep the declared type; the mismatch is traced
                // before the exception is thrown.
                if (value.TypeCode != DeclaredTypeCode)
                {
                    PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyTrace.SourceEvent.PropertyTypeMismatch, "{0} can not change type to: {1}", this, value);
                    throw new ArgumentException(ResourceUtils.GetString(this, Resources.ErrorPropertyTypeMismatch), "value");
                }

                this.value = value;
                // A value read from the stream is in sync with the device, so it is neither dirty
                // nor outdated.
                isDirty = false;
                NeedsUpdate = false;

                OnUpdated(EventArgs.Empty);
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Marks committed without actual commiting a value.
        /// </summary>
        public void MarkCommitted()
        {
            isDirty = false;
            // Clearing NeedsUpdate through the setter never raises Outdated, because only a
            // false-to-true change raises it.
            NeedsUpdate = false;

            OnCommitted(EventArgs.Empty);
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets a value indicating whether this property holds a value that has not yet been committed.
        /// </summary>
        /// <value><c>true</c> if the value has not yet been committed; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get { return isDirty; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this property is out of date and needs to be updated.
        /// </summary>
        /// <value><c>true</c> if this property is out of update; otherwise, <c>false</c>.</value>
        public bool NeedsUpdate
        {
            get { return needsUpdate; }

            set
            {
                bool wasOutdated = needsUpdate;
                needsUpdate = value;

                // Outdated is raised only on the false-to-true change, so setting true repeatedly
                // raises it once.
                if (value && !wasOutdated)
                {
                    OnOutdated(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this property will be saved in a Domain Writer and thus loaded after
        /// the device is power-cycled.
        /// </summary>
        /// <value><c>true</c> if this will be saved; otherwise, <c>false</c>.</value>
        public bool WillBeSaved
        {
            // The attributes share the key bits; for example, key 0x1005 has bit 0x1000 set and
            // will be saved.
            get { return (Key & (short)Attributes.WillBeSaved) != 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is writable.
        /// </summary>
        /// <value><c>true</c> if this instance is writable; otherwise, <c>false</c>.</value>
        public bool IsWritable
        {
            // OwnerDevice is zero, so it can't be tested as a bit; a key with neither the client
            // nor the shared bit is device-owned and read-only.
            get { return (Key & ((short)Attributes.OwnerClient | (short)Attributes.OwnerShared)) != 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this property is relevant.
        /// </summary>
        /// <value><c>true</c> if this instance is relevant; otherwise, <c>false</c>.</value>
        public bool IsRelevant
        {
            get { return isRelevant; }
        }

        /// <summary>
        /// Gets the declared type code.
        /// </summary>
        /// <value>The type code.</value>
        protected internal byte DeclaredTypeCode
        {
            get { return declaredTypeCode; }
        }

        /// <summary>
        /// Gets or sets the get property status code. This property represents the status of the property
        /// returned from the Get Properties operation.
        /// </summary>
        /// <value>The get property status code.</value>
        public GetPropertiesResponse.PropertyStatusCode GetPropertyStatusCode
        {
            get { return getPropertyStatusCode; }
            set { getPropertyStatusCode = value; }
        }

        /// <summary>
        /// Raised the <see cref="Committed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnCommitted(EventArgs e)
        {
            if (Committed != null)
            {
                Committed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Updated"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnUpdated(EventArgs e)
        {
            if (Updated != null)
            {
                Updated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Outdated"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnOutdated(EventArgs e)
        {
            if (Outdated != null)
            {
                Outdated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Dirty"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnDirty(EventArgs e)
        {
            if (Dirty != null)
            {
                Dirty(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(
                "Name = {0}, Key = {1}, IsDirty = {2}, NeedsUpdate = {3}, Value = {{{4}}}", Name, Key, IsDirty, NeedsUpdate, Value);
        }
    }
}
