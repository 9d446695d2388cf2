using System;
using System.Runtime.InteropServices;

namespace Sensor_Library
{
    /// <summary>
    /// This class wraps dccmtr.dll for the colorimeter. Each public step returns 0 on success or a
    /// numeric code for operator messages, and the measured values are exposed through the
    /// read-only properties.
    /// </summary>
    class SpyderIF
    {
        // Spyder 4 相關常數
        private const double MEASURE_ERROR_DATA = -1; 
        private const int DC_SERIAL_NUMBER_LEN = 9;
        
        private const byte DC_STATUS_SUCCESS = 1;
        private const byte DC_STATUS_FAILURE = 0;
        private const byte DC_LIGHTCTRL_POWER_ON = 3;
        private const byte DC_LIGHTCTRL_POWER_OFF = 0;
        private const ushort DC_PID_SPYDER4 = 0x0400;
        private const ushort DC_PID_SPYDER5 = 0x0500;

        private const ulong DC_TOKYOBLUE = 1;
        private const ulong DC_STANDARD = 2;
        private const ulong DC_NG_CCFL = 3;
        private const ulong DC_WG_CCFL = 4;
        private const ulong DC_NG_WLED = 5;
        private const ulong DC_WG_RGBLED = 6;
        private const ulong DC_NG_CCFL2 = 7;
        

        // 錯誤代碼
        private const uint DC_ERROR_NOT_INITIALIZED = 0x00010001; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_INVALID_PARAMETER = 0x00010002; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_TRANSMISSION_ERROR = 0x00010004; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_SHORT_READ = 0x00010005; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_TIMEOUT = 0x00010006; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_BAD_AUTHORIZATION = 0x00010007; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_NOT_AUTHORIZED = 0x00010008; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_NOT_VENDOR_DEVICE = 0x00010009; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_INVALID_HW_VERSION = 0x0001000A; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_NOT_SPYDER4 = 0x0001000B; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_NOT_SPYDER4ELITE = 0x0001000C; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_NOT_SPYDER4EXPRESS = 0x0001000D; //可能原因：DC_GetDetailedError value
        private const uint DC_ERROR_WRONG_USBPID = 0x0001000E; //可能原因：DC_GetDetailedError value

        private const uint DC_WARNING_ALREADY_INITIALIZED = 0x00020001; //可能原因：DC_GetDetailedError value
        private const uint DC_WARNING_CHECKSUM_FAILED = 0x00020009; //可能原因：DC_GetDetailedError value


        /// <summary>
        /// This holds the last detailed error from the DLL. Each failing call overwrites it, and a
        /// successful call never clears it.
        /// </summary>
        private uint errorCode;

        //Structure
        public struct DC_VendorData_S
        {
            public ushort DLLVersion;
            public ushort HardwareVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DC_SERIAL_NUMBER_LEN)]
            public string SerialNumber;
        }

        public enum DeviceType { OEM, DataColor }//OEM: Spyder4 Device, DataColor: Spyder4Datacolor
        public struct KeyCode {
            /// <summary>
            /// ByValTStr counts the terminating null in SizeConst, so at most 16 characters of the
            /// key reach the DLL. Likewise, SerialNumber holds at most 8 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string keycode;
        }
        public DC_VendorData_S vendor_Data;
        private KeyCode key;
        
        public enum LED_status : byte
        {
            LED_OFF = 0x00,//<LED off
            LED_BREATHE = 0x01,//<LED on for 2 secs followed by off for 2 secs until a FW command is received
            LED_ON = 0x02//<LED on until a FW command is received
        }

        [DllImport("dccmtr.dll", EntryPoint = "DC_Startup")]
        public static extern byte _Startup(IntPtr pVendorData, UInt16 USB_PID);//實際DLL

        [DllImport("dccmtr.dll", EntryPoint = "DC_Authorize")]
        public static extern byte _Authorize(IntPtr keycode, int includeDatacolorDevices);

        [DllImport("dccmtr.dll", EntryPoint = "DC_UseCalibration")]
        public static extern byte _UseCalibration(ulong type);

        [DllImport("dccmtr.dll", EntryPoint = "DC_GetXYZ")]
        public static extern byte _GetXYZ(ushort nFrames, ref int pX, ref int pY, ref int pZ);

        [DllImport("dccmtr.dll", EntryPoint = "DC_Shutdown")]
        public static extern void _Shutdown();

        [DllImport("dccmtr.dll", EntryPoint = "DC_GetDetailedError")]//取得錯誤訊息
        public static extern uint _GetDetailedError(ref byte systemError);

        [DllImport("dccmtr.dll", EntryPoint = "DC_ReadAmbientLightLevel")]
        public static extern byte _ReadAmbientLightLevel(ref ushort pLux);

        [DllImport("dccmtr.dll", EntryPoint = "DC_WriteAmbientLightControlRegVal")]
        public static extern byte _WriteAmbientLightControlRegVal(byte val);

        [DllImport("dccmtr.dll", EntryPoint = "DC_SetLED")]
        public static extern byte _SetLED(byte mode, ushort rate);


        /// <summary>
        /// Constructor.
        /// </summary>
        public SpyderIF()
        {
            errorCode = 0;
        }

        /// <summary>
        /// These fields hold the result of the most recent measurement, or -1 after a failed one.
        /// They start at 0 before any measurement.
        /// </summary>
        private double _X, _Y, _Z, _Lx; //外部無法存取
        public double Xval
        {
            get { return _X; }
        }
        public double Yval
        {
            get { return _Y; }
        }
        public double Zval
        {
            get { return _Z; }
        }
        // access for Lx (Sensor Light Level)
        public double Lx
        {
            get { return _Lx; }
        }

        /// <summary>
        /// Initialized Spyder4.
        /// </summary>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:701,702,703,705,706</returns>
        public int Startup()
        {
            //Marshal.SizeOf:Obtains the size, in bytes, of a form object. 
            IntPtr vendorDataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(vendor_Data));

            byte status;
            try
            {
                // Startup always passes the Spyder5 product ID. DC_PID_SPYDER4 is declared but
                // never passed here.
                status = _Startup(vendorDataPtr, DC_PID_SPYDER5);
            }
            catch (DllNotFoundException)
            {
                // The unmanaged buffer is freed on every exit path: a missing DLL, a device
                // failure, and success.
                Marshal.FreeCoTaskMem(vendorDataPtr);
                return 701; // "Spyder DLL is not found." Please confirm the DLL is exist.;
            }


            if (status == DC_STATUS_SUCCESS)
            {
                // Vendor data is copied out only on success. On failure vendor_Data keeps whatever
                // it held before.
                vendor_Data = (DC_VendorData_S)Marshal.PtrToStructure(vendorDataPtr, typeof(DC_VendorData_S));
            }
            else
            {
                Marshal.FreeCoTaskMem(vendorDataPtr);
                // After any failing DC_ call, status is passed by reference to fetch the detailed
                // error code. That code is then mapped to the 70x operator codes.
                this.errorCode = _GetDetailedError(ref status);
                if (this.errorCode == DC_WARNING_ALREADY_INITIALIZED)
                {
                    // Being already initialized is reported as its own code, 703, not as success.
                    // Callers that call Startup twice get 703 and not 0.
                    return 703; // "Spyder is already initialized.";
                }
                else  if (this.errorCode == DC_ERROR_INVALID_PARAMETER)
                {
                    return 702; // "Parameter error.";
                }
                else if ((this.errorCode == DC_ERROR_TRANSMISSION_ERROR) || (this.errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }
                else 
                {
                    // Any detailed error not matched above falls through to 705.
                    return 705; // "Please confirm USB driver (LibUSB) is installed.";
                }
            }
            Marshal.FreeCoTaskMem(vendorDataPtr);
            return 0;
        }

        /// <summary>
        /// Authorized Spyder4.
        /// </summary>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706,705</returns>
        public int Authorize()
        {
            key.keycode = "<SPYDER-KEYCODE>";
            // The nonzero flag asks DC_Authorize to accept Datacolor-branded devices as well as
            // OEM ones.
            const int includeDatacolorDevices = 1; 

            IntPtr keyPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(key));//configure to memory
            // The buffer was just allocated and holds no earlier structure, so there is nothing to
            // release before copying the key in.
            Marshal.StructureToPtr(key, keyPtr, false);
            byte status = _Authorize(keyPtr, includeDatacolorDevices);

            if (status != 1)//no success
            {
                Marshal.FreeCoTaskMem(keyPtr);
                this.errorCode = _GetDetailedError(ref status);
                if ((this.errorCode == DC_ERROR_TRANSMISSION_ERROR) || (this.errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }
                else
                {
                    return 705; // "Please confirm USB driver (LibUSB) is installed.";
                }
            }
            Marshal.FreeCoTaskMem(keyPtr);
            return 0;
        }


        /// <summary>
        /// Choose Calibration Mode of Spyder4.
        /// </summary>
        /// <param name="type">1:Tokyo Blue, 2:Normal Gamut, 3:Narrow Gamut with CCFL(Monochrome CCFL Backlight)</param>
        /// <param name="type">4:Wide Gamut with CCFL, 5:Narrow Gamut with LED, 6:Wide Gamut with RGB-CCFL(Multicolor CCFL Backlight)</param>
        /// <param name="type">7:Narrow Gamut with R-LED(Red-Shifted)LED</param>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706, 705, 702</returns>
        public int UseCalibration(int type)
        {
            byte status;
            ulong mode;
            switch (type)
            {
                case 1:
                    { mode = DC_TOKYOBLUE; break; }
                case 2:
                    { mode = DC_STANDARD; break; }
                case 3:
                    { mode = DC_NG_CCFL; break; }
                case 4:
                    { mode = DC_WG_CCFL; break; }
                case 5:
                    { mode = DC_NG_WLED; break; }
                case 6:
                    { mode = DC_WG_RGBLED; break; }
                case 7:
                    { mode = DC_NG_CCFL2; break; }
                // Any type outside 1 to 7 quietly falls back to the standard mode. The mapping
                // itself therefore never rejects a value, and a 702 can only come from the DLL.
                default:
                    { mode = DC_STANDARD; break; }
            }

            status = _UseCalibration(mode);
            if (status != 1)
            {
                this.errorCode = _GetDetailedError(ref status);
                if (errorCode == DC_ERROR_INVALID_PARAMETER)
                {
                    return 702; // "Parameter error.";
                }

                else if ((this.errorCode == DC_ERROR_TRANSMISSION_ERROR) || (this.errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }
                else
                {
                    return 705; // "Please confirm USB driver (LibUSB) is installed.";
                }
            }
            return 0;
        }

        /// <summary>
        /// Get the values of XYZ.
        /// </summary>
        /// <param name="second">Measuring time in seconds; 60 frames are taken per second, e.g. 1(1sec) or 0.5(0.5sec).</param>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706, 705, 704(not authorized), 702(error parameter)</returns>
        public int GetXYZ(double second)
        {
            ushort nFrames;
            ushort speed = 60;
            int pX = 0, pY = 0, pZ = 0; 
            // The frame count is 60 per second of measuring time, and the cast drops any fraction.
            // For example, 1 s gives 60 frames, 0.5 s gives 30, and 0.51 s gives 30.6, which
            // becomes 30. Anything under 1/60 s gives 0 frames.
            nFrames = (ushort)(speed * second);//60*times

            byte status = _GetXYZ(nFrames, ref pX, ref pY, ref pZ);
            if (status != 1)
            {
                this.errorCode = _GetDetailedError(ref status);
                // On failure X, Y and Z are set to -1, so callers never read the previous
                // measurement as if it were new.
                _X = MEASURE_ERROR_DATA;
                _Y = MEASURE_ERROR_DATA;
                _Z = MEASURE_ERROR_DATA;
                if (errorCode == DC_ERROR_INVALID_PARAMETER)
                {
                    return 702; // "Parameter error.";
                }
                else if((errorCode == DC_ERROR_NOT_INITIALIZED) || (errorCode == DC_ERROR_NOT_AUTHORIZED))
                {
                    return 704; // "DLL is not initialized or is not authorized.";
                }
                else if ((this.errorCode == DC_ERROR_TRANSMISSION_ERROR) || (this.errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }
                else
                {
                    return 705; // "Please confirm USB driver(LibUSB) is installed.";
                }
            }
            //int to double, divided by 1000
            _X = pX / 1000.0;
            _Y = pY / 1000.0;
            _Z = pZ / 1000.0;
            return 0;

        }

        /// <summary>
        /// Release the Spyder 4 and does some cleaning up.
        /// </summary>
        public void Shutdown()
        {
            // This releases the device through the DLL. Nothing here resets the stored
            // measurements or the error code.
            _Shutdown();
        }

        /// <summary>
        /// Read ambient light level.
        /// </summary>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706, 1(system error)</returns>
        public int ReadAmbientLightLevel()
        {
            ushort lux = 0;

            byte status = _ReadAmbientLightLevel(ref lux);
            if (status != 1)
            {
                this.errorCode = _GetDetailedError(ref status);
                // On failure Lx is set to -1, the same as the XYZ values, so a stale lux reading
                // is not kept.
                _Lx = MEASURE_ERROR_DATA;

                if ((errorCode == DC_ERROR_TRANSMISSION_ERROR) || (errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }

                else
                {
                    // The ambient-light and LED calls report errors other than transmission or
                    // timeout as 1, not 705. Callers must handle both numbering schemes.
                    return 1; // System error return error code
                }
            }
            else
            {
                // Lux arrives as an unsigned 16-bit integer, so a successful reading is a whole
                // number from 0 to 65535.
                _Lx = lux;
                return 0;
            }
        }

        /// <summary>
        /// Write Ambient Light Control register value.
        /// </summary>
        /// <param name="switch_LightCtrl">POWER ON or OFF the ambient light sampling hardware.</param>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706, 1(system error)</returns>
        public int WriteAmbientLightControlRegVal(bool switch_LightCtrl)
        {
            byte val;
            // Powering on writes register value 3, and powering off writes 0.
            if (switch_LightCtrl == true)  
            { val = DC_LIGHTCTRL_POWER_ON; }
            else  
            { val = DC_LIGHTCTRL_POWER_OFF; }

            byte status = _WriteAmbientLightControlRegVal(val);
            if (status != 1)
            {
                this.errorCode = _GetDetailedError(ref status);
                if ((errorCode == DC_ERROR_TRANSMISSION_ERROR) || (errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }

                else
                {
                    return 1; // System error return error code
                }
            }
            return 0;
        }

        /// <summary>
        /// Set LED Status.
        /// </summary>
        /// <param name="status">LED OFF, LED ON or LED BREATHE</param>
        /// <returns>Successful:0</returns>
        /// <returns>Failed:706, 1(system error)</returns>
        public int SetLED(LED_status status)
        {
            // LED_status is a byte enum, so its value is passed straight through as the DLL mode:
            // 0 for off, 1 for breathe, 2 for on.
            byte mode = (byte)status;
            ushort rate = 60;
            byte errorcode = _SetLED(mode, rate);
            if (errorcode != 1)
            {
                // Here the byte status is named errorcode, while this.errorCode is the stored
                // detailed code. The two are different values.
                this.errorCode = _GetDetailedError(ref errorcode);

                if ((errorCode == DC_ERROR_TRANSMISSION_ERROR) || (errorCode == DC_ERROR_TIMEOUT))
                {
                    return 706; // "Spyder's cable is not connected.";
                }
                else
                {
                    return 1; // System error return error code
                }
            }
            return 0;
        }
    }
}
