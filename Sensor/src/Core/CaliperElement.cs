/*
 * Models a caliper geometry element: a located, rotated item with an offset and two arrow ends,
 * each with its own Size and ArrowDirection. AngleArray and OrderArray derive an angle per end and
 * an end ordering from the absolute rotation that GeometryElement.ToAbsolute returns for Location.
 * ReadData and WriteData move the same ten 16-bit fields in the same order, and ByteLength adds
 * their 20 bytes to the base length. IsEqualTo compares each of those fields plus the base flags,
 * type code and type name.
 */
using Sensor.Core;
using System;
using System.IO;
using System.Drawing;

namespace Sensor.Core
{
	public class CaliperElement : GeometryElement
	{
		/// <summary>
		/// Type code passed to the base constructor; CaliperElementBuilder registers the caliper
		/// kind under this same code.
		/// </summary>
		public static readonly short CaliperTypeCode = 5;

		/// <summary>
		/// Ten Int16 fields written by WriteData (x, y, rotation, offset, width1, height1,
		/// direction1, width2, height2, direction2) at 2 bytes each.
		/// </summary>
		protected internal static readonly int CaliperElementAdditionalByteLength = 2*10;
	
		private short			offset;
		private ArrowDirection		direction1;
		private ArrowDirection		direction2;
		private Size		    size1 = Size.Empty;
		private Size		    size2 = Size.Empty;


		public CaliperElement() : base(CaliperTypeCode)
		{}
        /// <summary>
        /// Both entries start from the absolute rotation. End 1 gets 18000 added when Direction1 is
        /// insideToOutside, while end 2 gets 18000 added when Direction2 is not insideToOutside.
        /// With equal directions the two entries therefore always differ by 18000: for rotation
        /// 4500 and both insideToOutside the result is {22500, 4500}. The sums are not wrapped into
        /// any range.
        /// </summary>
        public override int[] AngleArray(Position reference, bool tracked)
        {
            int[] ret = new int[2];
            if (this.Direction1 == ArrowDirection.insideToOutside)
            {
                ret[0] = GeometryElement.ToAbsolute(this.Location, reference, tracked).Rotation + 18000;
            }
            else
            {
                ret[0] = GeometryElement.ToAbsolute(this.Location, reference, tracked).Rotation;
            }

            if (this.Direction2 == ArrowDirection.insideToOutside)
            {
                ret[1] = GeometryElement.ToAbsolute(this.Location, reference, tracked).Rotation;
            }
            else
            {
                ret[1] = GeometryElement.ToAbsolute(this.Location, reference, tracked).Rotation + 18000;
            }
			return ret;
        }
		/// <summary>
		/// Returns {0, 1} only for a rotation in (-9000, 9000] and {1, 0} otherwise. For example
		/// 9000 gives {0, 1}, while -9000 and 9001 both give {1, 0}.
		/// </summary>
		public override int[] OrderArray(Position reference, bool tracked)
		{
			int rot = GeometryElement.ToAbsolute(this.Location, reference, tracked).Rotation;
			if (rot > -9000 && rot <= 9000) 
			{
				return new int[] { 0, 1 };
			} 
			else 
			{
				return new int[] { 1, 0 };
			}
		}
		public short Offset
		{
			get
			{
				return this.offset;
			}
			set
			{
				this.offset = value;
			}
		}
		public Size Size1
		{
			get
			{
				return this.size1;
			}
			set
			{
				this.size1 = value;
			}
		}
		public Size Size2
		{
			get
			{
				return this.size2;
			}
			set
			{
				this.size2 = value;
			}
		}
		
		public ArrowDirection Direction1
		{
			get
			{
				return this.direction1;
			}
			set
			{
				this.direction1 = value;
			}
		}
		public ArrowDirection Direction2
		{
			get
			{
				return this.direction2;
			}
			set
			{
				this.direction2 = value;
			}
		}

		#region IGeometryElement Member

		/// <summary>
		/// The two arrow ends carry their own sizes in Size1 and Size2. The base Size therefore
		/// always reads as Size.Empty, and anything assigned to it is discarded.
		/// </summary>
		public override Size Size
		{
			get
			{
				return Size.Empty;
			}
			set
			{
			}
		}

		#endregion

		#region Byte array conversion Methods
		/// <summary>
		/// Must equal the bytes WriteData emits on top of the base data; any field added to
		/// ReadData and WriteData also has to be counted in CaliperElementAdditionalByteLength.
		/// </summary>
		protected internal override int ByteLength
		{
			get 
			{
				return base.ByteLength + CaliperElementAdditionalByteLength;
			}
		}

		/// <summary>
		/// The read order must mirror WriteData exactly. The first three shorts become Location and
		/// the fourth goes straight to Offset.
		/// </summary>
		protected internal override void ReadData(BinaryReader reader)
		{
			short x		= reader.ReadInt16();
			short y		= reader.ReadInt16();
			short rotation = reader.ReadInt16();
			this.Offset		= reader.ReadInt16();
			short width1 = reader.ReadInt16();
			short height1= reader.ReadInt16();
			short direction1 = reader.ReadInt16();
			short width2 = reader.ReadInt16();
			short height2= reader.ReadInt16();
			short direction2 = reader.ReadInt16();
			
			// Update instance variables
			this.Location	= new Position(x, y, rotation);
			this.Size1		= new Size(width1, height1);
			this.Size2		= new Size(width2, height2);
			// Only an exact match with outsideToInside yields outsideToInside. Every other stored
			// number, including unknown ones, maps to insideToOutside.
			this.Direction1	= (direction1 == (short)ArrowDirection.outsideToInside) ? ArrowDirection.outsideToInside : ArrowDirection.insideToOutside;
			this.Direction2	= (direction2 == (short)ArrowDirection.outsideToInside) ? ArrowDirection.outsideToInside : ArrowDirection.insideToOutside;
		}
		/// <summary>
		/// Every field is cast to short, so coordinates, rotation and sizes survive a write/read
		/// round trip only if they fit in 16 bits.
		/// </summary>
		protected internal override void WriteData(BinaryWriter writer)
		{
			writer.Write((short)this.Location.X);
			writer.Write((short)this.Location.Y);
			writer.Write((short)this.Location.Rotation);
			writer.Write(this.Offset);
			writer.Write((short)this.Size1.Width);
			writer.Write((short)this.Size1.Height);
			writer.Write((short)this.Direction1);
			writer.Write((short)this.Size2.Width);
			writer.Write((short)this.Size2.Height);
			writer.Write((short)this.Direction2);	
		}
		#endregion
        public override string TypeName
        {
            get { return Sensor.Properties.Resources.CaliperTypeName; }
        }
		/// <summary>
		/// Returns false for any element that is not a CaliperElement, including null. Otherwise it
		/// checks the fields in sequence and stops at the first difference.
		/// </summary>
		public override bool IsEqualTo(GeometryElement other)
		{
			CaliperElement caliper = other as CaliperElement;
			if (caliper != null)
			{
				if (this.ByteLength != caliper.ByteLength)
				{
					return false;
				}
				if(this.Flags != caliper.Flags)
				{
					return false;
				}
				if(!this.Location.Equals(caliper.Location))
				{
					return false;
				}
				if(!this.Offset.Equals(caliper.Offset))
				{
					return false;
				}
				if(!this.Size1.Equals(caliper.Size1))
				{
					return false;
				}
				if(!this.Size2.Equals(caliper.Size2))
				{
					return false;
				}
				if(!this.Direction1.Equals(caliper.Direction1))
				{
					return false;
				}
				if(!this.Direction2.Equals(caliper.Direction2))
				{
					return false;
				}
				if(this.TypeCode != caliper.TypeCode)
				{
					return false;
				}
				if (this.TypeName != caliper.TypeName)
				{
					return false;
				}
				return true;
			}
			return false;
		}
	}
}
