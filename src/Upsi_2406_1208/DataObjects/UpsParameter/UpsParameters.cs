/*
 * Fills seventeen UPS parameter objects from binary records sent by the device. Each record is
 * turned into an UpsParameterStruct by BinaryProtocol.ConvertBytesToStruct, then
 * WriteStructToField picks the field matching the record's Id and SetParameterObject copies its
 * limits, default, enable flag and value into it. WriteSingleParameterFromBinary takes exactly one
 * record, while WriteAllParamterFromBinary walks a buffer of consecutive records. Fields are
 * created in the constructor, so records can be written in any order and any subset.
 */
using System;
using System.Runtime.InteropServices;
using UpsGen2Lib.Protocols.BinaryProtocol;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter
{
    /// <summary>
    /// Clone uses MemberwiseClone, so it makes a shallow copy of the field values.
    /// </summary>
    public class UpsParameters : AbstractNotifyPropertyChanged, ICloneable
    {

        #region A/26/27/20 Parameters

        /// <summary>
        /// Each public field receives only records carrying its matching UpsParametersID_R2 Id;
        /// fields whose Id never arrives keep their constructor state.
        /// </summary>
        public UpsParameterObj Load_Sensor;
        public UpsParameterObj PowerOff_Delay;
        public UpsParameterObj Shutdown_Delay;
        public UpsParameterObj Restart_Delay;
        public UpsParameterObj Need_Cap_On_Start;
        public UpsParameterObj Ignition_Timer;
        public UpsParameterObj Shutdown_SOC;
        public UpsParameterObj Battery_Low_Threshold;
        public UpsParameterObj Relay_Event;
        public UpsParameterObj RS232_StaticSignal;
        public UpsParameterObj PowerOff_SOC;
        public UpsParameterObj USB_ProtocolMode;
        public UpsParameterObj RS232_ProtocolMode;
        public UpsParameterObj USART_Baudrate;
        public UpsParameterObj MODBUS_Address;
        public UpsParameterObj MODBUS_Termination;
        public UpsParameterObj MODBUS_Byte_Order;

        #endregion


        /// <summary>
        /// Konstruktor
        /// </summary>
        public UpsParameters()
        {

            // Every field is created here so that SetParameterObject always has an instance to
            // write into, even before any record has been read.
            Load_Sensor = new UpsParameterObj();
            PowerOff_Delay = new UpsParameterObj();
            Shutdown_Delay = new UpsParameterObj();
            Restart_Delay = new UpsParameterObj();
            Need_Cap_On_Start = new UpsParameterObj();
            Ignition_Timer = new UpsParameterObj();
            Shutdown_SOC = new UpsParameterObj();
            Battery_Low_Threshold = new UpsParameterObj();
            Relay_Event = new UpsParameterObj();
            RS232_StaticSignal = new UpsParameterObj();
            PowerOff_SOC = new UpsParameterObj();
            USB_ProtocolMode = new UpsParameterObj();
            RS232_ProtocolMode = new UpsParameterObj();
            USART_Baudrate = new UpsParameterObj();
            MODBUS_Address = new UpsParameterObj();
            MODBUS_Termination = new UpsParameterObj();
            MODBUS_Byte_Order = new UpsParameterObj();
        }

        /// <summary>
        /// Schreibt einen Parameter an die angegeben Position
        /// </summary>
        /// <param name="data">Datenpaket, muss auf der Position [0 .. Size] die Nutzdaten enthalten</param>
        public void WriteSingleParameterFromBinary(in byte[] data)
        {
            // Marshal.SizeOf gives the unmanaged layout size, which is the byte length of one
            // record on the wire. A null array or any other length makes the method return without
            // touching a field.
            int StructSize = Marshal.SizeOf<UpsParameterStruct>();

            // Sicherheitscheck 
            if (data == null)
                return;

            // Pruefen ob die Byteanzahl der Struckture entspricht
            if (data.Length != StructSize)
                return;

            // A record whose Id matches none of the known cases is ignored in the default branch.
            WriteStructToField(BinaryProtocol.ConvertBytesToStruct<UpsParameterStruct>(data));

        }

        /// <summary>
        /// Schreibt Alle Parameter ausgehend von der Position im BYTE[] an die angegeben Position
        /// </summary>
        /// <param name="data">Datenpaket, muss auf der Position [0 .. MaxSize + Size] die Nutzdaten enthalten</param>
        public void WriteAllParamterFromBinary(in byte[] data)
        {

            int StructSize = Marshal.SizeOf<UpsParameterStruct>();
            // Reused scratch buffer of one record's size; each loop pass overwrites all of it
            // before conversion, so no bytes leak from one record into the next.
            byte[] myByteStruct = new byte[StructSize];


            // Pruefen ob die Byteanzahl der Struckture entspricht
            if (data.Length > ((int)UpsParametersID_R2.UPS_PARA_SIZE_OF_LIST * StructSize))
                return;


            // ByteCounter is the offset of the next record in data, and ParaCounter is the number
            // of records read so far. Input longer than UPS_PARA_SIZE_OF_LIST records was already
            // rejected above without any field being changed.
            int ByteCounter = 0;
            int ParaCounter = 0;

            // A trailing part shorter than StructSize, for example of 2.5 structs of data, is not read.
            while (ByteCounter + StructSize <= data.Length)
            {
                if (ParaCounter == (int)UpsParametersID_R2.UPS_PARA_SIZE_OF_LIST)
                    break;

                // Slices are read back to back from offset 0; with a 10-byte struct, record n
                // starts at byte 10 * n.
                System.Buffer.BlockCopy(data, ByteCounter, myByteStruct, 0, StructSize);
                // Conversion reads the copied slice, not data itself, so the converter always gets
                // a buffer of exactly StructSize bytes.
                WriteStructToField(BinaryProtocol.ConvertBytesToStruct<UpsParameterStruct>(myByteStruct));

                ByteCounter += StructSize;
                ParaCounter++;

            }

        }

        /// <summary>
        /// Routes one record to its field by Id. If a batch holds two records with the same Id, for
        /// example two load sensor records, the later one overwrites the earlier, because each is
        /// applied in buffer order.
        /// </summary>
        private void WriteStructToField(UpsParameterStruct data)
        {

            switch (data.Id)
            {

                case UpsParametersID_R2.UPS_PARA_LOAD_SENSOR:
                    SetParameterObject(Load_Sensor, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_POWER_OFF_DELAY:
                    SetParameterObject(PowerOff_Delay, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY:
                    SetParameterObject(Shutdown_Delay, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_RESTART_DELAY:
                    SetParameterObject(Restart_Delay, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_NEED_CAPA_ON_START:
                    SetParameterObject(Need_Cap_On_Start, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_IGNITION_TIMER:
                    SetParameterObject(Ignition_Timer, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_OS_SHUTDOWN_SOC:
                    SetParameterObject(Shutdown_SOC, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_BATT_LOW_THRESHOLD:
                    SetParameterObject(Battery_Low_Threshold, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_RELAY_EVENT:
                    SetParameterObject(Relay_Event, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_RS232_STATIC:
                    SetParameterObject(RS232_StaticSignal, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_POWER_OFF_UPS_SOC:
                    SetParameterObject(PowerOff_SOC, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_USB_PROTOCOL_MODE:
                    SetParameterObject(USB_ProtocolMode, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_RS232_PROTOCOL_MODE:
                    SetParameterObject(RS232_ProtocolMode, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_USART_BAUDRATE:
                    SetParameterObject(USART_Baudrate, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_MODBUS_ADDRESS:
                    SetParameterObject(MODBUS_Address, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_MODBUS_TERMINATION:
                    SetParameterObject(MODBUS_Termination, data);
                    break;
                case UpsParametersID_R2.UPS_PARA_MODBUS_BYTE_ORDER:
                    SetParameterObject(MODBUS_Byte_Order, data);
                    break;
                // Unknown Ids leave every field unchanged and raise no error.
                default:
                    break;
            }



        }

        /// <summary>
        /// Setzt die Werte des Parameters
        /// </summary>
        /// <param name="parObj">Parameterobjekt</param>
        /// <param name="newData">Neue Daten</param>
        void SetParameterObject(UpsParameterObj parObj, UpsParameterStruct newData)
        {
            // Assignments run one after another, so if one throws, the fields already assigned
            // keep their new values and the exception reaches the caller unchanged.
            try
            {
                parObj.Id = newData.Id;
                parObj.Min = newData.Min;
                parObj.Max = newData.Max;
                parObj.StdValue = newData.stdValue;
                // For a numeric flag, Convert.ToBoolean gives false for 0 and true for any other
                // value, such as 1 or 2.
                parObj.IsEnabled = Convert.ToBoolean(newData.isEnabled);
                // Value is written last, after Min and Max have been updated from the same record.
                parObj.Value = newData.Value;
            }
            catch (Exception)
            {

                throw;
            }

        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
