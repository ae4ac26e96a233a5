using System;
using System.IO;
using ObroTo.Storage;
using ObroTo.Conversions;
using System.Reflection;

namespace DeviceInfo.Monitoring
{
    /// <summary>
    /// The root class for all monitoring alarms, contains a set of common properties of 
    /// all monitoring alarms.
    /// (Some set methods are redundant, but are not only provided as such for 
    /// completeness.  In the future some may comprise the only way to set the property.)
    /// </summary>
    public class Alarm
    {
        #region Fields ---------------------------------------------------------------------
        private DateTime mAlarmTime;
        private AlarmSeverity mSeverity;
        private UInt32 mStatus;
        private Guid mSourceIdentifier;
        private UInt32 mType;
        private UInt32 mSourceType;
        #endregion




        #region Constructor ----------------------------------------------------------------
        /// <summary>
        /// constructor
        /// </summary>
        public Alarm()
        {
            // This defaults to the local time at construction. ReadFromBlock replaces it with the
            // stored time stamp.
            mAlarmTime = DateTime.Now;
        }
        #endregion


        #region Properties -----------------------------------------------------------------
        /// <summary>
        /// Time that the alarm occured
        /// </summary>
        public DateTime AlarmTime
        {
            get
            {
                return mAlarmTime;
            }

            set
            {
                // DateTime.Equals compares ticks only, so assigning the same ticks with a
                // different Kind keeps the old Kind.
                if (!this.AlarmTime.Equals(value))
                {
                    mAlarmTime = value;
                }
            }
        }


        /// <summary>
        /// Severity of the alarm
        /// </summary>
        public AlarmSeverity Severity
        {
            get
            {
                return mSeverity;
            }

            set
            {
                mSeverity = value;
            }
        }


        /// <summary>
        /// Set the status of the alarm
        /// </summary>
        public UInt32 Status
        {
            get
            {
                return mStatus;
            }

            set
            {
                mStatus = value;
            }
        }


        /// <summary>
        /// The value of the type field in the alarm header corresponding to the alarm type
        /// </summary>
        public virtual UInt32 Type
        {
            get
            {
                return mType;
            }

            set
            {
                mType = value;
            }
        }


        /// <summary>
        /// Convert the value of the Type property to our known AlarmTypes.
        /// The enumeration will be set to unknown value if the Type does 
        /// not correspond to a known AlarmTypes value.
        /// </summary>
        public AlarmTypes KnownType
        {
            get
            {
                AlarmTypes retVal = AlarmTypes.Unknown;

                // Enum.IsDefined requires the argument's type to match the underlying type of
                // AlarmTypes, so this widening has to follow that type. A value with no exact
                // member, such as a combination of members, gives Unknown.
                UInt64 test = this.Type;

                if (Enum.IsDefined(typeof(AlarmTypes), test))
                {
                    retVal = (AlarmTypes)test;
                }

                return retVal;
            }
        }


        /// <summary>
        /// Value of the SourceType field in the alarm header (output from alarms)
        /// </summary>
        public UInt32 SourceType
        {
            get
            {
                return mSourceType;
            }

            set
            {
                mSourceType = value;
            }
        }



        /// <summary>
        /// Identifier of the alarm source
        /// </summary>
        public Guid SourceIdentifier 
        {
            get
            {
                return mSourceIdentifier;
            }

            set
            {
                if (!this.SourceIdentifier.Equals(value))
                {
                    mSourceIdentifier = value;
                }
            }
        }
        #endregion

        #region Methods --------------------------------------------------------------------
        /// <summary>
        /// Populate the alarm from the block.  Parent 1 block.
        /// </summary>
        protected virtual void ReadFromBlock(Block sourceBlock)
        {
            // Nothing is read unless the block is type 2. The offsets 4, 8, 12 and 13 must stay in
            // step with WriteToBlock and WriteToStream. Severity is a single byte, so the time
            // starts at 13.
            if (IsBlockCompatible(sourceBlock))
            {
                mSourceType = sourceBlock.GetUInt32(4);
                mType = sourceBlock.GetUInt32(8);
                mSeverity = (AlarmSeverity) sourceBlock.GetByte(12);
                AlarmTime = DateTimeConversions.TimeStampToDateTime(sourceBlock.GetUInt32(13));
            }
        }


        /// <summary>
        /// This is the main alarm retrieval routine for reading alarms from files.
        /// It iterates through the alarm classes defined in this assembly
        /// and returns the alarm with the greatest hierarchical depth that 
        /// can be created with the data contained in the block.
        /// </summary>
        /// <param name="block">Block containing alarm data</param>
        public static Alarm FromBlock(Block block)
        {
            Alarm alarm = null;

            // variables we use to find the class we want to instantiate from the block
            Type AlarmClassType = null;
            // Alarm itself scores level 0 and the comparison below is strictly greater. Starting
            // below 0 lets Alarm win when it is the only type that accepts the block.
            int AlarmDerivationLevel = -1;

            // during our search we find whether the alarm type we're curious about is
            // decendent from the Alarm class or not
            Assembly AlarmAssembly = typeof(Alarm).Assembly;
            // Without FlattenHierarchy, GetMethod below does not return a static method inherited
            // from a base. Any class that does not declare its own IsBlockCompatible(Block) is
            // therefore skipped.
            Type[] Types = AlarmAssembly.GetTypes();

            foreach (Type typ in Types)
            {
                if ((typ.Equals(typeof(Alarm))) || (typ.IsSubclassOf(typeof(Alarm))))
                {
                    // suppose this type of alarm may be able to be created from this block.  it may
                    // not even be an alarm, or may even be the alarm class that we just defined 
                    // above, but all new alarm types know how to deal with this
                    MethodInfo IsCompatibleMethod = typ.GetMethod("IsBlockCompatible",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
                        null, new Type[] { typeof(Block) }, null);

                    if (IsCompatibleMethod != null)
                    {
                        bool compatible = (bool)IsCompatibleMethod.Invoke(typ, new object[] { block });

                        // we have a type which if created will know how to deal with the desired block
                        if (compatible)
                        {
                            // for all alarms that know how to handle this block, we want to use the 
                            // one that is the most derived and has the most complete information
                            int Level = GetAlarmDerivationLevel(typ);
                            // On equal depth the first type returned by GetTypes wins, and that
                            // order is not guaranteed.
                            if (Level > AlarmDerivationLevel)
                            {
                                AlarmClassType = typ;
                                AlarmDerivationLevel = Level;
                            }
                        }
                    }
                }
            }

            // create an instance of the type we want and return it
            Alarm retVal = null;

            if (AlarmClassType != null)
            {
                // A public parameterless constructor is required. If it is missing, or the type is
                // abstract, or the constructor throws, the result is null.
                ConstructorInfo Constructor = AlarmClassType.GetConstructor(System.Type.EmptyTypes);

                if (Constructor != null)
                {
                    try
                    {
                        retVal = (Alarm)Constructor.Invoke(null);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (retVal != null)
                {
                    // The call is virtual, so the most derived ReadFromBlock runs and fills every
                    // level.
                    retVal.ReadFromBlock(block);
                    alarm = retVal;
                }
            }

            return alarm;
        }


        /// <summary>
        /// Write a block to the given output stream.  Called from derived alarm types.
        /// </summary>
        public virtual void WriteToStream(Stream stream)
        {
            DrarorenFileWriter writer = new DrarorenFileWriter(stream);

            // The length 13 equals 4 (SourceType) + 4 (Type) + 1 (Severity) + 4 (time stamp).
            writer.WriteBlockHeader(2, 13);

            writer.WriteUInt32(mSourceType);
            writer.WriteUInt32(mType);
            writer.WriteByte((byte) mSeverity);
            writer.WriteUInt32(DateTimeConversions.DateTimeToTimeStamp(AlarmTime));
        }


        /// <summary>
        /// Write a parent-level 1 block using the given block.  Virtual method that may be over-ridden 
        /// in derived classes.
        /// </summary>
        public virtual void WriteToBlock(ref Block block)
        {
            if (block != null)
            {
                // This uses the same offsets as ReadFromBlock. Nothing is written when block is
                // null.
                block.Type = 2;

                block.SetUInt32(4, mSourceType);
                block.SetUInt32(8, mType);
                block.SetByte(12, (byte)mSeverity);
                block.SetUInt32(13, DateTimeConversions.DateTimeToTimeStamp(AlarmTime));
            }
        }


        /// <summary>
        /// see if we're able to create a monitoring alarm out of the provided block
        /// </summary>
        /// <param name="sourceBlock">input block data</param>
        /// <returns>True if we're capable of reading the block</returns>
        protected static bool IsBlockCompatible(Block sourceBlock)
        {
            bool retVal = false;

            // Only the block type is checked here. The length is not.
            if (sourceBlock.Type == 2)
            {
                retVal = true;
            }

            return retVal;
        }


        /// <summary>
        /// Given an alarm type, figure out how deeply derived it is inside the hierarchy of 
        /// monitoring alarm classes
        /// </summary>
        private static int GetAlarmDerivationLevel(Type AlarmType)
        {
            // This counts base-class steps up to Alarm. For example, IngressAlarm →
            // AT2X00MonitoringAlarm → Alarm gives 2, and Alarm itself gives 0.
            int retVal = 0;

            Type SearchType = typeof(Alarm);
            Type TempType = AlarmType;

            while (TempType != SearchType)
            {
                TempType = TempType.BaseType;

                if (TempType != null)
                {
                    ++retVal;
                }
                else
                {
                    // The chain ended without reaching Alarm, so the type is not an alarm.
                    retVal = -1;
                    break;
                }
            }

            return retVal;
        }
        #endregion
    }
}
