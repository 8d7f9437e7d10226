/*
 * Wraps a laser distance sensor reached through the native RF60x library over a serial port. It
 * opens and probes the port, reads and writes the device's configuration registers, and runs a
 * background thread that streams measurements and raises events carrying distances. Configuration
 * passes through the parameters list built by loadParametersStructure. readParameter and the write
 * helpers move raw register values over the shared handle hRF60x to the stored device address, and
 * readParametersStructure and writeParametersStructure translate between those registers and the
 * public mirror fields. A session starts with connect or tryConnect, which set hRF60x.
 * startMeasureThread then runs scanMeasureThread until scanMeasureStop clears the static
 * isMeasureThread flag, and close releases the handle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Core.Profiles;
using Core.Structure;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Scanner
{
    /// <summary>
    /// XmlSerializer skips the fields marked XmlIgnore and writes the remaining public fields, such
    /// as speed, address, Name and the parameter mirror fields.
    /// </summary>
    [Serializable()] 
    public class Sensor

    {

        /// <summary>
        /// Static, so one value is shared by every Sensor instance. scanMeasureThread reads it once
        /// when it starts: false selects the display loop and true selects the loop that records
        /// each batch into a file profile. It must be set through setMeasThr before
        /// startMeasureThread to affect that run.
        /// </summary>
        public static bool isWriteThread = false;


        /// <summary>
        /// With Pack = 1 the struct is 3 bytes: a direction byte followed directly by a 16-bit
        /// measure, with no padding between them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)] //для замера

        public struct MEASURE_DATA2

        {

            public byte direction;

            public UInt16 measure;

        }



        /// <summary>
        /// Sequential, packed layout of a 32-bit count followed by an inline buffer of 1000 32-bit
        /// words, 4004 bytes in all. It is passed by reference to StreamMeasure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]

        public unsafe struct RF60x_STREAM
        {
          public uint cnt;
          public fixed uint bDeviceType[1000];
        }


        /// <summary>
        /// Filled by RF60x_HelloCmd. connect and tryConnect inspect wDeviceRange, wDeviceSerial,
        /// wDeviceMaxDistance and bDeviceType to accept or reject the port. Every streamed or
        /// polled reading is multiplied by wDeviceRange, so a zero range turns all distances into
        /// zero.
        /// </summary>
        public struct RF60x_HELLO_ANSWER
        {
          public byte bDeviceType; 	// string descr.
          public byte bcDeviceModificaton; // implemented by programmer
          public ushort wDeviceSerial;// device serial number
          public ushort wDeviceMaxDistance;// max distance in millimeters
          public ushort wDeviceRange; // measurement range in millimeters
        };


        /// <summary>
        /// Class counterpart of RF60x_UDP_PACKET2. Because rf60xValArrayB is a managed array, the
        /// 500 bytes live in a separate heap object and the instance holds only a reference to it,
        /// unlike the inline fixed buffer in the struct version.
        /// </summary>
        [Serializable,StructLayout(LayoutKind.Sequential, Pack=1)]  
        public class RF60x_UDP_PACKET2_ //500
        {
          public byte[] rf60xValArrayB = new byte[500];	//500 bytes 
          public ushort wDeviceSerial;
          public ushort wDeviceBaseDistance;
          public ushort wDeviceMeasureRange;

          public byte bPackCount;
          public UInt32 dwReserved;

          public byte bPacketControlSumm;					// all bytes SUM including 0xAA

          public  RF60x_UDP_PACKET2_()
          {
            
          }


        
        };
        /// <summary>
        /// Same value area as RF60x_UDP_PACKET2_, but with a 32-bit dwDump ahead of the serial
        /// field and no reserved word before the checksum.
        /// </summary>
        [Serializable,StructLayout(LayoutKind.Sequential, Pack=1)]  
        public class RF60x_UDP_PACKET22_ //500
        {
            public byte[] rf60xValArrayB = new byte[500];	//500 bytes 
            public uint dwDump;
            public ushort wDeviceSerial;
            public ushort wDeviceBaseDistance;
            public ushort wDeviceMeasureRange;


            public byte bPackCount;
            public byte bPacketControlSumm;					// all bytes SUM including 0xAA
            
        };

        /// <summary>
        /// Packed to 516 bytes: 504 bytes of values (126 groups of 4), three 16-bit fields, a count
        /// byte, a 32-bit reserved word and the checksum byte. It is the type taken by reference by
        /// the first RF603_Ethernet_GetStreamMeasure overload.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]
        public unsafe struct RF60x_UDP_PACKET
        {
          public fixed byte rf60xValArrayB[126*4];
          public ushort wDeviceSerial;
          public ushort wDeviceBaseDistance;
          public ushort wDeviceMeasureRange;


          public byte bPackCount;
          public UInt32 dwReserved;

          public byte bPacketControlSumm;					// all bytes SUM including 0xAA
        };


        /// <summary>
        /// Same header fields as RF60x_UDP_PACKET but with a 500-byte value area, 512 bytes in all
        /// when packed. Passing this type selects the second RF603_Ethernet_GetStreamMeasure
        /// overload.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]
        public unsafe struct RF60x_UDP_PACKET2
        {
          public fixed byte rf60xValArrayB[500]; 	//500 bytes 
          public ushort wDeviceSerial;
          public ushort wDeviceBaseDistance;
          public ushort wDeviceMeasureRange;

          public byte bPackCount;
          public UInt32 dwReserved;

          public byte bPacketControlSumm;					// all bytes SUM including 0xAA
        };


        /// <summary>
        /// Packed to 3 bytes: a 16-bit measure immediately followed by the status byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RF60x_UDP_VALUE
        {
          public ushort 		wMeasure;			// actual measure LSB= 0.000061035 PWR Fsys
          public byte 		bStatus;			// if bit0 is zero then measurement is invalid

        };

        /// <summary>
        /// Packed to 5 bytes, with the exposure word sitting between measure and status.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RF60x_UDP_VALUE2
        {
          public ushort 		wMeasure;			// actual measure LSB= 0.000061035 PWR Fsys
          public ushort 		wExpos;				// exposition in PWR Fsys
          public byte 		bStatus;			// if bit0 is zero then measurement is invalid

        };

        /// <summary>
        /// Receives a distance computed as wDeviceRange * raw / 16384. For example, a range of 50
        /// and a raw value of 8192 give 25.
        /// </summary>
        public delegate void SensorMeasureThread(double s, EventArgs e);
        
        /// <summary>
        /// Receives the number of values in the batch and the thread's 3000-slot array. The same
        /// array is reused for every batch, so only the first a entries belong to the current call.
        /// </summary>
        public delegate void SensorMeasureThreadBuffer(UInt32 a, Core.Profiles.Profile.RF60x_STREAM_VALUE[] vstr, EventArgs e);
        /// <summary>
        /// The streaming loops publish values per millisecond through this delegate, while the
        /// polling loop at the end of scanMeasureThread publishes readings per second. The Real
        /// variant carries only values whose measure and status are both nonzero.
        /// </summary>
        public delegate void SensorMeasureThreadTime(float s, EventArgs e);
        public delegate void SensorMeasureThreadTimeReal(float s, EventArgs e);
        

        public delegate void SensorMeasureThreadTimeStopVisualisation(EventArgs e);

        /// <summary>
        /// Raised when the stream cannot be restarted or stopped, or when a single reading fails in
        /// the polling loop while the sensor still answers the probe.
        /// </summary>
        public delegate void SensorMeasureThreadStop(EventArgs e);
        public delegate void SensorMeasureThreadRepaint(EventArgs e);

        /// <summary>
        /// Raised by connect, tryConnect and close with the connection outcome. close always passes
        /// false.
        /// </summary>
        public delegate void SensorConnected(bool s,EventArgs e);


        /// <summary>
        /// Raised by testSensor each time its probe read fails.
        /// </summary>
        public delegate void SensorNotTested(EventArgs e);


        public delegate void DiscoverReady(EventArgs e);


        //Дллк стримов
        [DllImport("RF60xStream.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 StreamMeasure(IntPtr lpHandle, ref RF60x_STREAM streamData);


        /// <summary>
        /// Opens the named port at the given baud rate and returns the handle through lpHandle.
        /// connect passes the name with the Windows device prefix, while tryConnect passes the name
        /// exactly as given.
        /// </summary>
        [DllImport("RF60x.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_OpenPort([MarshalAs(UnmanagedType.LPStr)]string pcstrPassword, Int32 dwSpeed, ref IntPtr lpHandle);





        /// <summary>
        /// start2glazaStream opens and closes its own Ethernet handle with these two calls,
        /// separate from hRF60x.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool RF60x_Ethernet_OpenPort(ref IntPtr lpHandle);




        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool RF60x_Ethernet_ClosePort(IntPtr lpHandle);




        /// <summary>
        /// Two overloads share one native entry point name. The marshaller passes whichever packet
        /// struct is given by reference, so the native side sees 516 or 512 bytes depending on the
        /// overload.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]

        public static extern bool RF603_Ethernet_GetStreamMeasure(IntPtr lpHandle, ref RF60x_UDP_PACKET packet_);



        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]

        public static extern bool RF603_Ethernet_GetStreamMeasure(IntPtr lpHandle, ref RF60x_UDP_PACKET2 packet_);






        [DllImport("RF60x.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_ClosePort(IntPtr lpHandle);

        /// <summary>
        /// Sends the hello request to the given device address and fills ha. The reply fields are
        /// examined only when this call returns true.
        /// </summary>
        [DllImport("RF60x.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_HelloCmd(IntPtr lpHandle, byte addr, ref RF60x_HELLO_ANSWER ha);

        [DllImport("RF60x.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_ReadParameter(IntPtr lpHandle, byte addr, UInt16 wParameter, ref UInt16 lpdwValue);

        /// <summary>
        /// flushToFlash and restoreFromFlash forward straight to these two calls with the current
        /// handle and address.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_FlushToFlash(IntPtr lpHandle, byte addr);

        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_RestoreFromFlash(IntPtr lpHandle, byte addr);




        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_LockResult(IntPtr lpHandle, byte addr);


        /// <summary>
        /// Single on-demand reading into a 16-bit value. measure() uses it and returns the result.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_Measure(IntPtr lpHandle, byte addr, ref UInt16 lpusValue);





        /// <summary>
        /// StartStream and StopStream take a device address, while the stream reads afterwards use
        /// only the handle.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_StartStream(IntPtr lpHandle, byte addr);

        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_GetStreamMeasure(IntPtr lpHandle, ref UInt16 lpusValue);

        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_CustomCmd(IntPtr lpHandle, [MarshalAs(UnmanagedType.LPStr)]string pcInData, UInt32 dwInSize, [MarshalAs(UnmanagedType.LPStr)]string pcOutData, ref UInt32 pdwOutSize);

        /// <summary>
        /// Fills vals with up to dwMeasuresCount values and reports in dwRes how many arrived.
        /// scanMeasureThread passes a 9000-byte buffer and a count of 3000, which is 3 bytes per
        /// value.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_GetStreamMeasures(IntPtr lpHandle, IntPtr vals, UInt16 dwMeasuresCount, ref UInt32 dwRes, ref UInt32 dwErr);



        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_StopStream(IntPtr lpHandle, byte addr);



        /// <summary>
        /// The value comes back inside the IntPtr itself, used as a scalar holder rather than as a
        /// pointer, and callers read it with ToInt32. bParameterSize receives Parameter60x.length.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_ReadCustomParameter(IntPtr lpHandle, byte bAddress, byte bParameterAddress, byte bParameterSize, ref IntPtr val);




        /// <summary>
        /// Here value is a real pointer to unmanaged memory holding the bytes to write. Each caller
        /// allocates it with AllocHGlobal, writes the value into it, and frees it right after this
        /// call.
        /// </summary>
        [DllImport("RF60x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF60x_WriteCustomParameter(IntPtr lpHandle, byte bAddress, byte bParameterAddress, byte bParameterSize, IntPtr value);




        /// <summary>
        /// Win32 calls on the port handle. GetCommTimeouts and SetCommTimeouts read and replace the
        /// COMMTIMEOUTS block mirrored by CommTimeOuts, and SetupComm sets the recommended input
        /// and output queue sizes in bytes.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool GetCommTimeouts(IntPtr port, ref CommTimeOuts timeOut); 


        [DllImport("kernel32.dll")]
        public static extern bool SetCommTimeouts(IntPtr port, ref CommTimeOuts timeOut); 


        [DllImport("kernel32.dll")]
        public static extern bool SetupComm(IntPtr port, uint dwInQueue, uint dwOutQueue);

        /// <summary>
        /// Takes the Ethernet handle opened in start2glazaStream plus a second handle from the
        /// caller. Its result is returned unchanged.
        /// </summary>
        [DllImport("IDRProcess.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern uint RF3_TH(IntPtr lpHandle,IntPtr lpHandle2);


        [DllImport("IDRProcess.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void setOn();

        [DllImport("IDRProcess.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void setOff();

        [DllImport("IDRProcess.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 getCount();
        
        
        
        /// <summary>
        /// Opens an Ethernet port, hands that handle and ScanH to RF3_TH, and closes the port once
        /// RF3_TH returns. The Ethernet handle therefore exists only for the duration of that one
        /// call, and the caller receives RF3_TH's result.
        /// </summary>
        public static uint start2glazaStream(IntPtr ScanH)
        {
        IntPtr lh;
        lh = new IntPtr();

        RF60x_Ethernet_OpenPort(ref lh);

        uint result = RF3_TH(lh,ScanH);

        RF60x_Ethernet_ClosePort(lh);
        
        return result;
        }



        /// <summary>
        /// Builds the parameter table at construction, so getParameter and the read and write
        /// passes find entries before any connection exists.
        /// </summary>
        public Sensor()
        {
            loadParametersStructure();
        }


        /// <summary>
        /// Not written to XML. Since deserialization also runs the constructor, the list content
        /// always comes from loadParametersStructure rather than from saved data.
        /// </summary>
        [XmlIgnore]
        public List<Parameter60x> parameters = new List<Parameter60x>();

        /// <summary>
        /// Clears and refills the list, so repeated calls leave one entry per name. Each entry
        /// pairs a register address and byte length with a clamp range and a mul/div scale that
        /// readParameter applies. Five entries share address 2, and readParametersStructure picks a
        /// different bit group from that single register for each of them. List order is also the
        /// order in which the read and write passes touch the device.
        /// </summary>
        public void loadParametersStructure()
        {
            parameters.Clear();
            Parameter60x p;
            p = new Parameter60x();
            p.name = "pModeTransferData";
            p.address = 0x0089;
            p.min = 0;
            p.max = 1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            // Raw register 4 reads as 9600 after the multiply.
            p.name = "pUART_Baud_Rate";
            p.address = 0x4;
            p.min = 0x1;
            p.max = 192;
            p.length = 1;
            p.mul = 2400; //2400*X
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pUART_Net_Addr";
            p.address = 0x3;
            p.min = 1;
            p.max = 127;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pSensor_On_Off";
            p.address = 0x0;
            p.min = 0;
            p.max = 1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pSampl_Synch";
            p.address = 2;
            p.min = 0;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pCon_AL_Out";
            p.address = 2;
            p.min = 0;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pNum_Averag_Val";
            p.address = 6;
            p.min = 1;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pMode_Averag_Val";
            p.address = 2;
            p.min = 0;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            // readParameter multiplies the raw register by 10, and writeParametersStructure
            // divides samplingPeriod by 10 on the way back. Raw 100 reads as 1000, and 1000 writes
            // back as 100.
            p.name = "pSampl_Period";
            p.address = 0x8;
            p.min = 0x1;
            p.max = 65535;
            p.length = 2;
            p.mul = 10; //0.01 ms  step = 10
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pMax_Integrat_Time";
            p.address = 0xa;
            p.min = 1;
            p.max = 3200;
            p.length = 2;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            // Raw 20 reads as 100. writeParametersStructure divides lockTimeResult by 5, so 100
            // writes back as 20.
            p = new Parameter60x();
            p.name = "pLock_Time_Result";
            p.address = 0x10; //16
            p.min = 0x0;
            p.max = 256;
            p.length = 1;
            p.mul = 5; //step = 5ms
            p.div = 1;
            parameters.Add(p);




            p = new Parameter60x();
            p.name = "pAnalog_Output_On_Off";
            p.address = 1;
            p.min = 0;
            p.max = 1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pAnalog_Window_Con";
            p.address = 2;
            p.min = 0;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            // Scaled to a percentage of the 16384 full scale with rounding. Raw 8192 reads as
            // (819200 + 8192) / 16384 = 50.5, truncated to 50, and writeParametersStructure maps
            // 50 back to 8192.
            p = new Parameter60x();
            p.name = "pAnalog_Window_Beg";
            p.address = 0x0c;
            p.min = 0;
            p.max = 16384;
            p.length = 2;
            p.mul = 100;
            p.div = 16384;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pAnalog_Window_End";
            p.address = 0x0e;
            p.min = 0;
            p.max = 16384;
            p.length = 2;
            p.mul = 100;
            p.div = 16384;
            parameters.Add(p);



            p = new Parameter60x();
            p.name = "pCAN_On_Off";
            p.address = 0x29;
            p.min = 0x0;
            p.max = 0x1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            // Kept raw here. readParametersStructure multiplies it by 5000 into pCANBR and
            // writeParametersStructure divides by 5000, so raw 20 becomes 100000 and then 20
            // again.
            p = new Parameter60x();
            p.name = "pCAN_Baud_Rate";
            p.address = 0x20;
            p.min = 10;
            p.max = 200;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pCAN_Standard_Ident";
            p.address = 0x22;
            p.min = 0;
            p.max = 2047;
            p.length = 2;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            // 536870911 is the largest 29-bit number, and 2047 above is the largest 11-bit number.
            p = new Parameter60x();
            p.name = "pCAN_Extended_Ident";
            p.address = 0x24;
            p.min = 0;
            p.max = 536870911;
            p.length = 4;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pCAN_Ident";
            p.address = 0x28;
            p.min = 0x0;
            p.max = 0x1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            p = new Parameter60x();
            p.name = "pCAN_Mode";
            p.address = 0x2;
            p.min = 0;
            p.max = 0xff;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);




            //------------Ethernet-------------------------------------
            p = new Parameter60x();
            // Each of the four LAN entries holds an IPv4 address as one 32-bit register.
            // readParametersStructure turns the register into dotted text, and
            // writeParametersStructure parses the text back into a register value.
            p.name = "pLAN_Destination_IP_Addr";
            p.address = 0x6c;
            p.min = 0;
            p.max = 4294967295;
            p.length = 4;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pLAN_Gateway_IP_Addr";
            p.address = 0x70;
            p.min = 0;
            p.max = 4294967295;
            p.length = 4;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pLAN_Subnet_Mask";
            p.address = 0x74;
            p.min = 0;
            p.max = 4294967295;
            p.length = 4;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pLAN_Source_IP_Addr";
            p.address = 0x78;
            p.min = 0;
            p.max = 4294967295;
            p.length = 4;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);


            p = new Parameter60x();
            p.name = "pLAN_Mode";
            p.address = 0x88;
            p.min = 0;
            p.max = 1;
            p.length = 1;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

            // Address 23 is 0x17, the same register testSensor reads as its probe. writeParameter
            // handles this entry specially, and writeParametersStructure has no branch for it.
            p = new Parameter60x();
            p.name = "pZero_Point";
            p.address = 23;
            p.min = 0;
            p.max = 65535;
            p.length = 2;
            p.mul = 1;
            p.div = 1;
            parameters.Add(p);

        }


        /// <summary>
        /// Linear search by exact, case-sensitive name that returns the first match. It returns
        /// null when no entry matches, so callers must check the result.
        /// </summary>
        public Parameter60x getParameter(string str)
        {
            foreach (Parameter60x p in parameters)
            {
                if (p.name == str)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Probes the link by reading two bytes from register 0x17 on the current handle and
        /// address. The value read is discarded, and only whether the read succeeded matters. On
        /// failure it raises sensorNotTested before returning false, so listeners hear of every
        /// failed probe, including the probes made by startMeasureThread and by the end of
        /// scanMeasureThread.
        /// </summary>
        public bool testSensor()
        {
            IntPtr val;
            val = new IntPtr();
            bool b = RF60x_ReadCustomParameter(hRF60x, address, 0x17, 2, ref val);

            if (!b)
            {
                if (this.sensorNotTested != null)
                {
                    this.sensorNotTested(new EventArgs());
                }
            }

            return b;
        }



        /// <summary>
        /// Reads every entry through readParameter and, for each read that succeeds, copies the
        /// scaled and clamped value into its mirror field. Entries whose read fails leave their
        /// field unchanged. Names are matched with separate ifs, so pCon_AL_Out passes through two
        /// blocks: one sets analogOut from the whole value, and the other sets conALMode from bits
        /// 2 and 3.
        /// </summary>
        public void readParametersStructure()
        {
            foreach (Parameter60x p in this.parameters)
            {
                if (this.readParameter(p))
                {



                    if (p.name == "pModeTransferData")
                    {
                        pModeTransferData = (ushort)p.value;
                    }


                    if (p.name == "pZero_Point")
                    {
                        zero = p.value;
                    }
                    if (p.name == "pSensor_On_Off")
                    {
                        if (p.value == 0)
                        {
                            sensorEnabled = false;
                        }
                        else
                        {
                            sensorEnabled = true;
                        }

                    }
                    if (p.name == "pCon_AL_Out")
                    {
                        if (p.value == 0)
                        {
                            analogOut = false;
                        }
                        else
                            analogOut = true;
                    }
                    if (p.name == "pNum_Averag_Val")
                    {
                        averagedValue = (ushort)p.value;
                    }
                    if (p.name == "pMode_Averag_Val")
                    {
                        // Bit 5 (0x20) of the shared register becomes averagedMode 0 or 1.
                        UInt16 o =(UInt16)p.value;
                        if ((o & 0x20) == 0) averagedMode = 0;
                        if ((o & 0x20) == 0x20) averagedMode = 1;

                    }
                    if (p.name == "pLock_Time_Result")
                    {
                        lockTimeResult = (UInt16)p.value;

                    }


                    if (p.name == "pMax_Integrat_Time")
                    {
                        maxIntegrationTime = p.value;
                    }


                    if (p.name == "pSampl_Period")
                    {
                        samplingPeriod = p.value;
                    }



                    if (p.name == "pSampl_Synch")
                    {
                        // Bit 0 of the shared register becomes sampleSync.
                        UInt16 xx =(UInt16) p.value;

                        if ((xx & 1) == 0) sampleSync = false;
                        if ((xx & 1) == 1) sampleSync = true;

                    }
                    if (p.name == "pCon_AL_Out")
                    {
                        UInt16 xx =(UInt16) p.value;
                        // Bits 2 and 3 (mask 0xC) map to conALMode 0 to 3. For example, a register
                        // value of 0x28 leaves 0x8 under the mask, so conALMode becomes 2.
                        if ((xx & 0xC) == 0) conALMode = 0;
                        if ((xx & 0xC) == 4) conALMode = 1;
                        if ((xx & 0xC) == 8) conALMode = 2;
                        if ((xx & 0xC) == 0xC) conALMode =3;


                    }




                    if (p.name == "pCAN_On_Off")
                    {
                        UInt16 xx = (UInt16)p.value;
                        if (xx > 0) pCANOnOff = true;
                        else pCANOnOff = false;
                    }




                    if (p.name == "pCAN_Baud_Rate")
                    {
                        // The value is narrowed to 16 bits and then widened before the multiply,
                        // so the product can exceed 65535. Raw 200 gives 1000000.
                        UInt32 xx=(UInt16)p.value;
                        xx *= 5000;
                        pCANBR = xx;
                    }


                   

                    if (p.name == "pCAN_Standard_Ident")
                    {
                        UInt16 xx= (UInt16)p.value;
                        pCAN_Standard_Ident = xx;
                    }

                    if (p.name == "pCAN_Extended_Ident")
                    {
                        UInt32 xx= p.value;
                        pCAN_Extended_Ident= xx;
                    }

                    if (p.name == "pCAN_Ident")
                    {
                        UInt16 xx = (UInt16)p.value;
                        pCAN_Ident = xx;
                    }

                   if (p.name == "pCAN_Mode")
                   {

                        UInt16 xx = (UInt16)p.value;

                        // Bit 4 (0x10) of the shared register selects pCAN_Mode 0 or 1.
                        if ((xx & 0x10) == 0)
                        {
                            pCAN_Mode = 0;

                        }

                        if ((xx & 0x10) == 0x10)
                        {
                            pCAN_Mode = 1;
                        }


                   }




                  

                   // Scratch buffer that each LAN branch replaces with the array from
                   // BitConverter.GetBytes.
                   Byte[] val = new Byte[4];


                   // On a little-endian host, BitConverter.GetBytes puts the least significant
                   // byte at index 0. Printing index 3 first therefore makes the most significant
                   // byte the first dotted part.
                   if (p.name == "pLAN_Destination_IP_Addr")
                   {
                       int xx =(int) p.value;
                       val = BitConverter.GetBytes(xx);

                       pLAN_Destination_IP_Addr = val[3] + "." + val[2] + "." + val[1] + "." + val[0];


                   }





                    if (p.name == "pLAN_Gateway_IP_Addr")
                    {
                        int xx= (int) p.value;
                        val = BitConverter.GetBytes(xx);

                        pLAN_Gateway_IP_Addr = val[3] + "." + val[2] + "." + val[1] + "." + val[0];


                    }





                    if (p.name == "pLAN_Subnet_Mask")
                    {
                        int xx= (int) p.value;
                        val = BitConverter.GetBytes(xx);

                        pLAN_Subnet_Mask = val[3] + "." + val[2] + "." + val[1] + "." + val[0];


                    }




                    if (p.name == "pLAN_Source_IP_Addr")
                    {
                        int xx= (int) p.value;
                        val = BitConverter.GetBytes(xx);

                        pLAN_Source_IP_Addr = val[3] + "." + val[2] + "." + val[1] + "." + val[0];


                    }



                    if (p.name == "pLAN_Mode")
                    {
                        UInt16 xx= (UInt16)p.value;
                        pLAN_Mode = xx;
                    }

                    if (p.name == "pAnalog_Output_On_Off")
                    {
                        UInt16 xx= (UInt16)p.value;
                        pAnalog_Output_On_Off = xx;
                    }

                    if (p.name == "pAnalog_Window_Con")
                    {
                        UInt16 xx= (UInt16)p.value;


                        // Bit 1 (0x2) of the shared register becomes pAnalog_Window_Con.
                        if ((xx & 0x2) == 0)
                        {
                            pAnalog_Window_Con = 0;


                        }
                        else
                           if ((xx & 0x2) == 0x2)
                        {
                            pAnalog_Window_Con = 1;
                        }




                    }


                    // These fields receive the percentage already scaled by readParameter, not the
                    // raw register.
                    if (p.name == "pAnalog_Window_Beg")
                    {
                        UInt16 xx= (UInt16)p.value;
                        pAnalog_Window_Beg = xx;
                    }


                    if (p.name == "pAnalog_Window_End")
                    {
                        UInt16 xx= (UInt16)p.value;
                        pAnalog_Window_End = xx;
                    }

                }
            }



        }




        private void set_bit(int value, int index, bool bit)
        {
        }




        /// <summary>
        /// Sets or clears one bit of dw in place: a zero nBitValue ANDs dw with the inverted mask,
        /// and any other value ORs the mask in. For dw = 0b1010, nBitNumber 1 and value 0, the mask
        /// 0b0010 inverts to ...1101 and dw becomes 0b1000.
        /// </summary>
        private void SetBit(ref int dw, int nBitNumber, int nBitValue)
        {
 
            int nMask = 1 << nBitNumber;
 
            if (0 == nBitValue)
            {
                nMask = ~nMask;
 
                dw = dw & nMask;
            }
            else
            {

                dw = dw | nMask;


            }
 

        }






        /// <summary>
        /// Walks the same list and writes each mirror field back, undoing the scaling applied on
        /// read. Each value is first placed in a local of the exact type the chosen helper unboxes:
        /// UInt16 for writeParameterUshort and UInt32 for writeParameterUInt32. Unboxing an object
        /// to a different numeric type throws InvalidCastException. The UART settings,
        /// pSampl_Synch, pCAN_Mode, pAnalog_Window_Con and pZero_Point have no branch here, so this
        /// pass does not write them individually.
        /// </summary>
        public void writeParametersStructure()
        {
            
            foreach (Parameter60x p in this.parameters)
            {
                if (p.name == "pModeTransferData")
                {
                    UInt16 xx;
                    xx = 0;
                    xx = pModeTransferData;

                    object y = xx;
                    

                    this.writeParameterUshort(p, ref y);
                }



                if (p.name == "pSensor_On_Off")
                {
                    UInt16 xx;
                    xx = 0;
                    if (sensorEnabled)
                    {
 
                        xx = 1;
                    }

                   
                    object y= xx;
                    this.writeParameterUshort(p, ref y);
                    
                }

                // This entry sits at shared address 2 and writes analogOut as 0 or 1.
                // pMode_Averag_Val comes later in the list and sends its composed bits to the same
                // register after this write.
                if (p.name == "pCon_AL_Out")
                {
                    UInt16 xx;
                    xx = 0;
                    if (analogOut)
                    {
                       
                        xx = 1;
                    }



                    object y =xx;
                    this.writeParameterUshort(p, ref y);
                }

                if (p.name == "pNum_Averag_Val")
                {
                    object y = averagedValue;
                    this.writeParameterUshort(p, ref y);

                }


                if (p.name == "pLock_Time_Result")
                {
                    UInt16 v;
                    // Inverse of the read scaling, computed as div * lockTimeResult / mul. For
                    // example, 100 ms becomes 20.
                    v = (UInt16)((float)p.div*this.lockTimeResult/(float)p.mul);
                    object y = v;
                    this.writeParameterUshort(p, ref y);

                }


                if (p.name == "pMax_Integrat_Time")
                {


                    object y = maxIntegrationTime;
                    this.writeParameterUInt32(p, ref y);
                }






                if (p.name == "pSampl_Period")
                {

                    UInt32 v;

                    // Uses UInt32 arithmetic: 1 * 1000 / 10 = 100.
                    v = p.div * samplingPeriod / p.mul;




                    object y = v;

                    this.writeParameterUInt32(p, ref y);


                }




                // Builds the shared register from several fields in one value. It starts from 0,
                // so each clearing step leaves it unchanged and only the setting steps add bits:
                // sampleSync to bit 0, pAnalog_Window_Con to bit 1, conALMode to bits 2 and 3,
                // pCAN_Mode to bit 4, and averagedMode to bit 5. With sampleSync true,
                // averagedMode 1, conALMode 2, pCAN_Mode 0 and window control 1, the result is
                // 0x01 | 0x20 | 0x08 | 0x02 = 0x2B.
                if (p.name == "pMode_Averag_Val")
                {

                    UInt16 xx=0;

                    if (sampleSync) xx = 1;

                    UInt16 res = 0;
                    if (xx == 0) res &= 0xFE;
                    else if (xx != 0) res |= 0x1;



                    if (averagedMode== 0) res &= 0xDF;
                    else if (averagedMode != 0) res |= 0x20;


                    // 243 is 0xF3, which clears bits 2 and 3 before the mode is ORed in. Any
                    // conALMode of 3 or more sets both bits.
                    if (conALMode == 0) res &= 243;
                    else if (conALMode == 1) res = (UInt16)((res & 243) | 4);
                    else if (conALMode == 2) res = (UInt16)((res & 243) | 8);
                    else if (conALMode >= 3) res = (UInt16)((res & 243) | 0xC);




                    if (pCAN_Mode == 0) res &= (0xEF);
                    else if (pCAN_Mode != 0) res |= (0x10);



                    if (pAnalog_Window_Con == 0) res &= (0xFD);
                    else
                    {

                        res |= (0x2);
                    }

                    object y = res;
                    this.writeParameterUshort(p, ref y);

                }





                if (p.name == "pCAN_On_Off")
                {

                    UInt16 xx = 0;

                    if (pCANOnOff) xx = 1;

                    object y = xx;
                    this.writeParameterUshort(p, ref y);

                }

                if (p.name == "pCAN_Baud_Rate")
                {

                    // Integer division drops any remainder, so 125000 and 127000 both give 25.
                    UInt16 xx = (UInt16)(pCANBR / 5000);

                    object y = xx;
                    this.writeParameterUshort(p, ref y);

                }

                if (p.name == "pCAN_Standard_Ident")
                {

                    UInt32 d = pCAN_Standard_Ident;
                    object y = d;
                    this.writeParameterUInt32(p, ref y);

                }

                if (p.name == "pCAN_Extended_Ident")
                {

                    UInt32 xx = pCAN_Extended_Ident;

                    object y = xx;
                    this.writeParameterUInt32(p, ref y);

                }

                if (p.name == "pCAN_Ident")
                {

                    UInt16 xx = pCAN_Ident;
                    object y = xx;
                    this.writeParameterUshort(p, ref y);

                }






                if (p.name == "pLAN_Destination_IP_Addr")
                {



                    // IPAddress.Parse throws on malformed text, and nothing in this method catches
                    // it, so an unparsable string ends the whole write pass at this entry. For
                    // text a.b.c.d the register becomes a<<24 | b<<16 | c<<8 | d, the mirror of
                    // the read conversion.
                    byte[] val=System.Net.IPAddress.Parse(pLAN_Destination_IP_Addr).GetAddressBytes();


                    int buff = 0;

                    buff = val[3];
                    buff += val[2] << 8;
                    buff += val[1] << 16;
                    buff += val[0] << 24;

                    UInt32 xx = (UInt32)buff;
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);

                }


                if (p.name == "pLAN_Gateway_IP_Addr")
                {


                    byte[] val = System.Net.IPAddress.Parse(pLAN_Gateway_IP_Addr).GetAddressBytes();


                    int buff = 0;

                    buff = val[3];
                    buff += val[2] << 8;
                    buff += val[1] << 16;
                    buff += val[0] << 24;

                    UInt32 xx = (UInt32)buff;
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);
                }

                if (p.name == "pLAN_Subnet_Mask")
                {


                    byte[] val = System.Net.IPAddress.Parse(pLAN_Subnet_Mask).GetAddressBytes();


                    int buff = 0;

                    buff = val[3];
                    buff += val[2] << 8;
                    buff += val[1] << 16;
                    buff += val[0] << 24;

                    UInt32 xx = (UInt32)buff;
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);
                }

                if (p.name == "pLAN_Source_IP_Addr")
                {


                    
                    byte[] val = System.Net.IPAddress.Parse(pLAN_Source_IP_Addr).GetAddressBytes();


                    int buff = 0;

                    buff = val[3];
                    buff += val[2] << 8;
                    buff += val[1] << 16;
                    buff += val[0] << 24;

                    UInt32 xx = (UInt32)buff;
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);
                }

                if (p.name == "pLAN_Mode")
                {
                    UInt16 xx = pLAN_Mode;
                    object y = xx;
                    this.writeParameterUshort(p, ref y);


                }


                if (p.name == "pAnalog_Output_On_Off")
                {
                    UInt16 xx = pAnalog_Output_On_Off;
                    object y = xx;
                    this.writeParameterUshort(p, ref y);
                }


                if (p.name == "pAnalog_Window_Beg")
                {

                    // Converts the percentage back to register units, rounding away from zero. 50
                    // gives 8192, and 33 gives 5406.72, which rounds to 5407.
                    UInt32 xx = (UInt32)Math.Round(pAnalog_Window_Beg * 16384f / 100f, MidpointRounding.AwayFromZero);
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);
                }





                if (p.name == "pAnalog_Window_End")
                {

                    UInt32 xx = (UInt32)Math.Round((pAnalog_Window_End * 16384f / 100f), MidpointRounding.AwayFromZero);
                    object y = xx;
                    this.writeParameterUInt32(p, ref y);
                }







            }
        }



        /// <summary>
        /// Acts only for pZero_Point; any other name returns true without touching the device.
        /// value must be a boxed UInt16, because another boxed type makes the unboxing throw, and
        /// the catch turns that into false. A zero value is written directly. Otherwise the current
        /// register is read, scaled and clamped into par.value, the new value is written as a
        /// 16-bit word, and the register is read again. The result of that final write and
        /// read-back does not change the returned true.
        /// </summary>
        public bool writeParameter(Parameter60x par, ref object value)
        {
            IntPtr x;
            x= new IntPtr();
            try
            {
                if (par.name == "pZero_Point")
                {
                    if ((UInt16)value == 0)
                    {
                        UInt16 y = (UInt16)value;//0

                        IntPtr ptr;




                        // Two bytes match the 16-bit word being written, and the buffer is freed
                        // right after the native call.
                        ptr = Marshal.AllocHGlobal(2);

                        Marshal.WriteInt16(ptr, (Int16)y);
                        bool n = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, ptr);
                        Marshal.FreeHGlobal(ptr);

                        return n;
                    }


                    bool b = RF60x_ReadCustomParameter(hRF60x, address, (byte)par.address, par.length, ref x);
                    if (b)
                    {

                        par.value = (uint)(x.ToInt32() * par.mul / par.div);
                    }
                    if (par.value > par.max)
                    {
                        par.value = par.max;
                    }

                    if (par.value < par.min)
                    {
                        par.value = par.min;
                    }



                    UInt16 yy = (UInt16)((UInt16)value + (UInt16)par.value);


                    IntPtr ptr2;





                    ptr2 = Marshal.AllocHGlobal(2);

                    Int16 base2;

                    uint yyy = (UInt16)value;
                    

                    base2 = (Int16)yyy;

                   

                    Marshal.WriteInt16(ptr2, base2);
                    b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, ptr2);
                    Marshal.FreeHGlobal(ptr2);
                    b = RF60x_ReadCustomParameter(hRF60x, address, (byte)par.address, par.length, ref x);




                }


                return true;
            }
            catch (Exception)
            {
                return false;
            }




        }


        /// <summary>
        /// Writes a boxed UInt16 as a 16-bit word. Values above 32000 are shifted down by 65536
        /// before the Int16 cast, and either way the 16 bits stored equal the original ushort:
        /// 65535 becomes -1, bit pattern 0xFFFF. par.length is what the native call receives as the
        /// size. With no catch here, an unboxing mismatch propagates to the caller.
        /// </summary>
        public bool writeParameterUshort(Parameter60x par, ref object value)
        {
            IntPtr val;
            val = Marshal.AllocHGlobal(2);

            UInt16 z;
            z = (UInt16)value;
            Int16 x;
            x = 0;
            if (z > 32000)
            {
                x =(Int16) (z - 65536);
            }
            else
            {
                x= (Int16)z;
            }
            

            Marshal.WriteInt16(val, x);
            bool b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, val);
            Marshal.FreeHGlobal(val);
            return b;
        }



        /// <summary>
        /// Takes the same boxed UInt16 input but stores it as a 32-bit word in a 4-byte buffer. The
        /// cast back to UInt16 returns values above 32000 to their original value, so 65535 is
        /// written as 65535.
        /// </summary>
        public bool writeParameterUInt16(Parameter60x par, ref object value)
        {
            IntPtr val;
            val = Marshal.AllocHGlobal(4);

            UInt16 z;
            z = (UInt16)value;
            Int32 x;
            x = 0;
            if (z > 32000)
            {
                x = (UInt16)(z - 65536);
            }
            else
            {
                x = z;
            }


            Marshal.WriteInt32(val, x);
            bool b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, val);
            Marshal.FreeHGlobal(val);
            return b;
        }




        /// <summary>
        /// Reinterprets the UInt32 as Int32 so Marshal.WriteInt32 can store it, with the bits
        /// unchanged: 4294967295 is written as -1, all ones. The write pass routes the 4-byte CAN
        /// and LAN registers here, along with some 2-byte entries.
        /// </summary>
        public bool writeParameterUInt32(Parameter60x par, ref object value)
        {
            IntPtr val;
            val = Marshal.AllocHGlobal(4);

            UInt32 z;
            z = (UInt32)value;
            Int32 x;

            x =(Int32)z;


            Marshal.WriteInt32(val, x);
            bool b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, val);
            Marshal.FreeHGlobal(val);
            return b;
        }





        /// <summary>
        /// Takes a boxed int. Values over 32000 are shifted down by 65536, so 40000 becomes -25536,
        /// or 0xFFFF9C40: the low 16 bits still equal those of 40000, and the upper 16 bits are all
        /// ones.
        /// </summary>
        public bool writeParameterInt(Parameter60x par, ref object value)
        {
            IntPtr val;
            val = Marshal.AllocHGlobal(4);

            int z;
            z = (int)value;
            int x;
            x = 0;
            if (z > 32000)
            {
                x = z - 65536;
            }
            else
            {
                x = z;
            }


            Marshal.WriteInt32(val, x);
            bool b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, val);
            Marshal.FreeHGlobal(val);
            return b;
        }


        /// <summary>
        /// Takes a boxed UInt16, not a bool, and writes it the same way as writeParameterUshort.
        /// </summary>
        public bool writeParameterBool(Parameter60x par, ref object value)
        {
            IntPtr val;
            val = Marshal.AllocHGlobal(2);

            UInt16 z;
            z = (UInt16)value;
            Int16 x;
            x = 0;
            if (z > 32000)
            {
                x = (Int16)(z - 65536);
            }
            else
            {
                x = (Int16)z;
            }


            Marshal.WriteInt16(val, x);
            bool b = RF60x_WriteCustomParameter(hRF60x, address, (byte)par.address, par.length, val);
            Marshal.FreeHGlobal(val);
            return b;
        }

        /// <summary>
        /// Reads the register into the IntPtr, then scales with rounding whenever mul or div
        /// differs from 1, using (raw * mul + div / 2) / div in unsigned integer arithmetic. Raw
        /// 8192 with mul 100 and div 16384 gives 827392 / 16384 = 50. The scaled value, not the raw
        /// one, is then clamped to min..max. A failed native read returns false and leaves
        /// par.value as it was, and any caught exception also yields false.
        /// </summary>
        public bool readParameter(Parameter60x par)
        {
            IntPtr val;
            val = new IntPtr();

            try
            {
                bool r=false;
               
                r=RF60x_ReadCustomParameter(hRF60x, address, (byte)par.address, par.length, ref val);

                if (r)
                {
                    try
                    {
                        if (par.mul != 1 || par.div != 1)
                        {
                            par.value = ((uint)(val.ToInt32() * par.mul + par.div / 2)) / par.div;
                        }
                        else
                        {
                            par.value = (uint)val.ToInt32();
                        }

                    }
                    catch (System.ExecutionEngineException)
                    {
                        par.value = 0;
                    }

                }
                else
                {
                    return false;
                }

                

          

                if (par.value > par.max)
                {
                    par.value = par.max;
                }

                if (par.value < par.min)
                {
                    par.value = par.min;
                }

                return true;
            }
            catch (System.ExecutionEngineException)
            {
                return false;
            }

            catch (Exception)
            {
                return false;

            }

        }

        /// <summary>
        /// Static, so one running flag governs measuring for every Sensor instance.
        /// startMeasureThread sets it, scanMeasureStop clears it, and each loop in
        /// scanMeasureThread re-reads it at the top of every pass.
        /// </summary>
        [XmlIgnore]
        public static bool isMeasureThread;
        [XmlIgnore]
        public Thread MeasureThread;
        [XmlIgnore]
        public EventArgs e;

        /// <summary>
        /// These events are raised on the measuring thread, so Windows Forms handlers must marshal
        /// to the UI thread themselves before touching controls.
        /// </summary>
        public event SensorMeasureThread sensorMeasureThread;
        public event SensorMeasureThreadBuffer sensorMeasureThreadBuffer;
        public event SensorMeasureThreadTime sensorMeasureThreadTime;
        public event SensorMeasureThreadTimeReal sensorMeasureThreadTimeReal;
        

        public event SensorMeasureThreadTimeStopVisualisation sensorMeasureThreadTimeStopVisualisation;

        public event SensorMeasureThreadStop sensorMeasureThreadStop;

        public event SensorMeasureThreadRepaint sensorMeasureThreadRepaint;
        







        /// <summary>
        /// Native port handle shared by every device call in this class. connect and tryConnect set
        /// it, and close resets it to zero.
        /// </summary>
        [XmlIgnore]
        IntPtr hRF60x;



        /// <summary>
        /// Port name without the device prefix; connect adds the prefix, turning COM3 into
        /// \\.\COM3. The name is left out of XML, while speed, address and Name are written.
        /// </summary>
        [XmlIgnore]
        public string port = "COM3";
        public int speed = 9600;
        public byte address = 1;
        [XmlIgnore]
        public RF60x_HELLO_ANSWER ha;
        public String Name = "";

        [XmlIgnore]
        static byte addressS = 1;

        /// <summary>
        /// connect clears this at its start and sets it on an accepted reply, tryConnect sets it on
        /// an accepted reply, and close clears it.
        /// </summary>
        [XmlIgnore]
        public bool isConnected;

        public bool pAnalog;
        public bool pEthernet;
        public bool pCan;

        public ushort laserLevel = 1;

        /// <summary>
        /// Set by startMeasureThread. scanMeasureThread clears it when a slow batch holds a NaN
        /// distance, and again before its polling fallback.
        /// </summary>
        [XmlIgnore]
        private Core.Profiles.Profile profile;

        public ushort pModeTransferData;

        public bool pCANOnOff;
        public UInt32 pCANBR;
        public UInt16 pCAN_Standard_Ident;
        public UInt32 pCAN_Extended_Ident;
        public UInt16 pCAN_Ident;
        public UInt16 pCAN_Mode;

        public string pLAN_Destination_IP_Addr = "0.0.0.0";
        public string pLAN_Gateway_IP_Addr = "0.0.0.0";
        public string pLAN_Subnet_Mask = "0.0.0.0";
        public string pLAN_Source_IP_Addr = "0.0.0.0";
        public UInt16 pLAN_Mode;

        public UInt16 pAnalog_Output_On_Off;
        public UInt16 pAnalog_Window_Con;
        public UInt16 pAnalog_Window_Beg;
        public UInt16 pAnalog_Window_End;

        /// <summary>
        /// Timestamps for rate measurement, converted to 100-nanosecond file-time ticks, so a
        /// difference of 10000000 ticks is one second.
        /// </summary>
        [XmlIgnore]
        private DateTime dt1;
        [XmlIgnore]
        private DateTime dt2;
        /// <summary>
        /// Values counted since the last rate update. speedInThreadR counts only those with nonzero
        /// measure and status. Both reset each time a rate is published.
        /// </summary>
        [XmlIgnore]
        public long speedInThread;
        [XmlIgnore]
        public long speedInThreadR;
        [XmlIgnore]
        public float currentSpeedInThread;
        [XmlIgnore]
        public float currentRealSpeedInThread;

        /// <summary>
        /// Consulted only by the recording branch of scanMeasureThread, where true forwards more
        /// than the first value of each batch.
        /// </summary>
        public bool isIntTriggerMode;



        public event SensorConnected sensorConnected;
        /// <summary>
        /// Opens the port under the exact name given, with one retry. It sends hello to adress_ and
        /// accepts a reply only if both range and serial are nonzero; only then are port, speed and
        /// address stored and isConnected set. sensorConnected fires with the outcome whenever a
        /// reply arrived, and a rejected reply returns false with the port left open.
        /// </summary>
        public bool tryConnect(String port_,int speed_,byte adress_)
        {
            hRF60x = new IntPtr();
            bool response=RF60x_OpenPort(port_, speed_, ref hRF60x);

            if (!response)
            {
                // Single retry: the handle is closed, the thread waits 10 ms, and the open is
                // attempted again.
                RF60x_ClosePort(hRF60x);
                Thread.Sleep(10);
                response = RF60x_OpenPort(port_, speed_, ref hRF60x);
            }


            if (response)
            {




                // If hello fails, the port is closed and false returned without raising
                // sensorConnected.
                if (RF60x_HelloCmd(hRF60x, adress_, ref ha))
                {


                    if ((ha.wDeviceRange > 0) && (ha.wDeviceSerial > 0))
                    {

                        port = port_;
                        speed = speed_;
                        address = adress_;
                        this.isConnected = true;

                    }
                    else
                    {
                        response = false;
                    }

                    if (this.sensorConnected != null)
                    {
                        this.sensorConnected(response, new EventArgs());

                    }
                    return response;
                }
                else
                {
                    RF60x_ClosePort(hRF60x);
                    return false;
                }

            }
            else
            {
                RF60x_ClosePort(hRF60x);
                return response;
            }
        }


        /// <summary>
        /// Reads the current timeouts first, so fields not set here keep their values. timeout
        /// becomes the gap allowed between received bytes, with a minimum of 1, and the per-byte
        /// total multiplier is twice that: an input of 50 gives 50 and 100.
        /// </summary>
        public void setTimeOuts(long timeout)
        {
            CommTimeOuts commT = new CommTimeOuts();
            GetCommTimeouts(hRF60x, ref commT);
            commT.ReadIntervalTimeout = (uint)timeout;
            if (commT.ReadIntervalTimeout == 0)
                commT.ReadIntervalTimeout = 1;
            commT.ReadTotalTimeoutMultiplier = 2 * commT.ReadIntervalTimeout;
            SetCommTimeouts(hRF60x, ref commT);         
        }


        /// <summary>
        /// Opens the stored port with the Windows device prefix, retrying once, sizes both queues
        /// to 100000 bytes, sets a 100 ms inter-byte timeout, and sends hello. A reply needs a
        /// nonzero range and must not have range equal to both max distance and serial. A device
        /// type outside 60..65 triggers one reopen with a 10 ms timeout; if that second hello
        /// arrives, its type alone decides acceptance. Success keeps the port open, and failure
        /// closes it and returns false.
        /// </summary>
        public bool connect()
        {

            hRF60x = new IntPtr();

            isConnected=false;


            try
            {




                bool response=RF60x_OpenPort("\\\\.\\"+port, speed, ref hRF60x);

             

                if (!response)
                {
                    RF60x_ClosePort(hRF60x);
                    response=RF60x_OpenPort("\\\\.\\"+port, speed, ref hRF60x);
                    if (response)
                    {
                        SetupComm(hRF60x, 0, 0);
                        // Queue sizes of 100000 bytes each for input and output.
                        SetupComm(hRF60x, 100000, 100000);
                    }
                }




                if (response)

                {
                    SetupComm(hRF60x, 0, 0);
                    SetupComm(hRF60x, 100000, 100000);
                    try
                    {
                        CommTimeOuts commT = new CommTimeOuts();
                        GetCommTimeouts(hRF60x, ref commT);
                        // 100 ms is allowed between received bytes, so the total read multiplier
                        // becomes 200 ms per byte.
                        commT.ReadIntervalTimeout = 100;
                        if (commT.ReadIntervalTimeout == 0)
                            commT.ReadIntervalTimeout = 1;
                        commT.ReadTotalTimeoutMultiplier = 2 * commT.ReadIntervalTimeout;
                        SetCommTimeouts(hRF60x, ref commT);


                        if (RF60x_HelloCmd(hRF60x, address, ref ha))
                        {
                            if (ha.wDeviceRange > 0)
                            {

                                isConnected = true;

                            }
                            else
                            {
                                response = false;
                            }
                            // A reply whose range equals both its max distance and its serial is
                            // rejected even when the range is nonzero.
                            if ((ha.wDeviceRange == ha.wDeviceMaxDistance) && (ha.wDeviceRange == ha.wDeviceSerial))
                            {
                                isConnected = false;
                                response = false;
                            }
                            else
                            {
                                response = isConnected;
                            }
                            // A device type outside 60..65 triggers one reconnect with a shorter
                            // 10 ms inter-byte timeout and a second hello on the fresh handle.
                            if ((ha.bDeviceType < 60) || (ha.bDeviceType > 65))
                            {
                                RF60x_ClosePort(hRF60x);
                                response = RF60x_OpenPort("\\\\.\\" + port, speed, ref hRF60x);


                                commT = new CommTimeOuts();
                                GetCommTimeouts(hRF60x, ref commT);
                                commT.ReadIntervalTimeout = 10;
                                if (commT.ReadIntervalTimeout == 0)
                                    commT.ReadIntervalTimeout = 1;
                                commT.ReadTotalTimeoutMultiplier = 2 * commT.ReadIntervalTimeout;
                                SetCommTimeouts(hRF60x, ref commT);
                                SetupComm(hRF60x, 0, 0);
                                SetupComm(hRF60x, 100000, 100000);

                                if (RF60x_HelloCmd(hRF60x, address, ref ha))
                                {
                                    if (ha.wDeviceRange > 0)
                                    {

                                        isConnected = true;

                                    }
                                    if ((ha.bDeviceType < 60) || (ha.bDeviceType > 65))
                                    {
                                        isConnected = false;

                                        response = false;
                                    }
                                    else
                                    {
                                        isConnected = true;
                                        response = true;
                                    }
                                }

                            }



                            if (this.sensorConnected != null)
                            {
                                this.sensorConnected(response, new EventArgs());

                            }



                            if (response == true)
                            {
                                return response;

                            }
                        }



                        // Reached when the reply was rejected; the handle is closed before the
                        // method returns false.
                        RF60x_ClosePort(hRF60x);

                    }
                    catch (Exception)
                    {
                        this.isConnected = false;
                        RF60x_ClosePort(hRF60x);


                        return false;
                    }


                }
                 RF60x_ClosePort(hRF60x);
            }
            catch (Exception)
            {

            }


            return false;
        }

        /// <summary>
        /// Clears isConnected and notifies listeners before closing the native handle, then zeroes
        /// hRF60x. Returns the native close result, or false if anything throws.
        /// </summary>
        public bool close()
        {
            try
            {
                isConnected = false;
                if (this.sensorConnected != null)
                {
                    this.sensorConnected(false, new EventArgs());

                }

                bool x = RF60x_ClosePort(hRF60x);
                hRF60x = (IntPtr)0;
                return x;

            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Mirror fields filled by readParametersStructure and sent by writeParametersStructure.
        /// samplingPeriod, lockTimeResult and the window fields hold scaled values, not raw
        /// registers. currentMeasure receives each single reading from measure().
        /// </summary>
        public UInt16 currentMeasure;
        public UInt32 maxIntegrationTime;
        public UInt16 lockTimeResult;
        public UInt16 averagedMode;
        public UInt16 averagedValue;
        public bool sensorEnabled;
        public UInt32 samplingPeriod;
        public UInt16 conALMode;
        public bool analogOut;
        public bool sampleSync;
        public UInt32 zero;

        /// <summary>
        /// Returns the raw 16-bit reading, or 19191919 when the native call fails. That marker is
        /// above 65535, so no real reading can equal it, and the polling loop in scanMeasureThread
        /// tests for it.
        /// </summary>
        public UInt32 measure()
        {
            if (RF60x_Measure(hRF60x, address, ref currentMeasure))
            {
                return currentMeasure;

            }
            else return 19191919;


        }




        public bool flushToFlash()
        {
            return RF60x_FlushToFlash(hRF60x, address);
        }



        public bool restoreFromFlash()
        {
            return RF60x_RestoreFromFlash(hRF60x, address);
        }



        /// <summary>
        /// Sets the static isWriteThread for all instances. scanMeasureThread reads it only once,
        /// when it starts.
        /// </summary>
        public void setMeasThr(bool write)
        {
            isWriteThread = write;
        }



        /// <summary>
        /// Thread body started by startMeasureThread. It restarts the stream, then loops while
        /// isMeasureThread is true, pulling up to 3000 values per pass and publishing the rate once
        /// a second. A rate above 0.5 values per millisecond counts as fast. The display branch
        /// forwards the first value of each batch, plus whole slow batches; the recording branch
        /// appends every value to a file profile. After the loop the stream is stopped, and polling
        /// of single readings runs if the flag is true again.
        /// </summary>
        [STAThread]
        public void scanMeasureThread()
        {


            SetupComm(hRF60x, 0, 0);
            SetupComm(hRF60x, 100000, 100000);
          
            // The stream already started by startMeasureThread is stopped and started again here
            // before any read.
            RF60x_StopStream(hRF60x, address);
            currentSpeedInThread = 0;
            currentRealSpeedInThread = 0;

            if (RF60x_StartStream(hRF60x, address) == false)
            {
                if (this.sensorMeasureThreadStop != null)
                {
                    this.sensorMeasureThreadStop(new EventArgs());
                }
                return;
            }

           
            Int64 ticks1,ticks2;
            UInt32 speedcounter = 0;

            dt1 = System.DateTime.Now;
            ticks1 = dt1.ToFileTimeUtc();
            float val1 = 0;


            // Updated at each once-a-second rate check: true when the rate exceeds 0.5 values per
            // millisecond, which is 500 per second. It chooses between the fast and slow display
            // branches.
            bool isCurrentSpeedEnought = false;


            // Allocated once and reused for every batch. Its 3000 slots match the count passed to
            // GetStreamMeasures.
            Core.Profiles.Profile.RF60x_STREAM_VALUE[] valstrArray=new Core.Profiles.Profile.RF60x_STREAM_VALUE[3000];


            // Counts slow batches that contained values, stopping at 3. The batch event fires only
            // once this exceeds 1, so the first two qualifying slow batches are not sent as
            // batches.
            UInt32 slowReadCount=0;
            UInt16 validCount=0;
            // Managed copy of the 9000-byte native buffer, 3 bytes per value.
            byte[] streamBytes=new byte[9000];


            if (isWriteThread == false)
            {
                while (isMeasureThread == true)
                {


                    // After more than 50 passes with a published rate of zero, the stream is
                    // stopped and restarted. A failed restart raises sensorMeasureThreadStop and
                    // ends the thread without running the stop steps after the loop.
                    if (speedcounter > 50)
                    {

                        RF60x_StopStream(hRF60x, address);
                        currentSpeedInThread = 0;
                        if (RF60x_StartStream(hRF60x, address) == false)

                        {

                            if (this.sensorMeasureThreadStop != null)
                            {
                                this.sensorMeasureThreadStop(new EventArgs());
                            }
                            return;
                        }
                        speedcounter = 0;
                    }

                    IntPtr measuresBuffer;
                    // A fresh 9000-byte native buffer is allocated each pass and freed at the
                    // bottom of the loop. The early return above comes before this allocation.
                    measuresBuffer = Marshal.AllocHGlobal(9000);


                    UInt32 dwMeasureReady = 0;
                    UInt32 errorCount = 0;
                    // Only dwMeasureReady is read afterwards; it gives how many leading 3-byte
                    // values in the buffer are current.
                    RF60x_GetStreamMeasures(hRF60x, measuresBuffer, 3000, ref dwMeasureReady, ref errorCount);



                    dt2 = System.DateTime.Now;
                    ticks2 = dt2.ToFileTimeUtc();


                    speedInThread += dwMeasureReady;
                    // validCount still holds the count from the batch decoded in the previous
                    // pass, since it is recomputed later in the loop body.
                    speedInThreadR +=  validCount;

                    // Once more than a second has passed, rates are computed as count / ticks *
                    // 10000, which is values per millisecond: 5000 values over 10000000 ticks give
                    // 5. Until the first such update currentSpeedInThread is 0, so early batches
                    // are only counted, not decoded.
                    if (ticks2 - ticks1 > 10000000)
                    {

                        Int64 elapsed = ticks2 - ticks1;
                        currentSpeedInThread = (float)speedInThread / (float)elapsed * 10000;

                        // The real rate is recomputed only when some valid values were counted;
                        // otherwise it keeps its last figure.
                        if (speedInThreadR != 0)
                        {

                            currentRealSpeedInThread = (float)speedInThreadR / (float)elapsed * 10000;

                        }


                        if (this.sensorMeasureThreadTime != null)
                        {

                            this.sensorMeasureThreadTime(currentSpeedInThread, new EventArgs());
                        }


                        if (currentRealSpeedInThread > 0)
                        {
                            if (this.sensorMeasureThreadTimeReal != null)
                            {

                                this.sensorMeasureThreadTimeReal(currentRealSpeedInThread, new EventArgs());
                            }
                        }






                        if (currentSpeedInThread <= 0.5)
                        {
                            isCurrentSpeedEnought = false;
                        }
                        else
                        if (currentSpeedInThread > 0.5)
                        {
                            isCurrentSpeedEnought = true;
                        }

                        speedInThread = 0;
                        ticks1 = ticks2;
                        speedInThreadR = 0;


                    }
                    // A zero published rate means the pass decodes nothing and only advances the
                    // restart counter.
                    if (currentSpeedInThread == 0)
                    {
                        speedcounter++;
                    }
                    else
                    {


                        // All 9000 bytes are copied even when fewer values arrived; only the first
                        // dwMeasureReady * 3 bytes are decoded below.
                        Marshal.Copy(measuresBuffer, streamBytes, 0, 9000);




                        // Fast branch: every value is decoded to count valid ones and build a sum,
                        // but only value 0 is forwarded as a distance.
                        if (isCurrentSpeedEnought == true)
                        {
                            if (currentSpeedInThread <= 0.5)
                            {
                            }
                            else
                            {



                                float sum = 0;



                                IntPtr valueBuffer;
                                valueBuffer = Marshal.AllocHGlobal(3);

                                int i, j;
                                i = 0;
                                j = 0;
                                validCount = 0;

                                for (i = 0; i < (int)dwMeasureReady; i++)
                                {

                                    // Each value is copied into a 3-byte native scratch buffer and
                                    // marshalled into RF60x_STREAM_VALUE, so value i starts at
                                    // byte 3 * i.
                                    Marshal.Copy(streamBytes, i * 3, valueBuffer, 3);
                                    Core.Profiles.Profile.RF60x_STREAM_VALUE value = (Core.Profiles.Profile.RF60x_STREAM_VALUE)Marshal.PtrToStructure(valueBuffer, typeof(Core.Profiles.Profile.RF60x_STREAM_VALUE));
          
                                    // The distance is wDeviceRange * raw / 16384. With a range of
                                    // 50, raw 8192 gives 25, and raw 16384 gives the full 50.
                                    sum += ha.wDeviceRange * (float)value.wMeasure / 16384f;
                                

                                    // A value counts as valid only when both its measure and its
                                    // status are nonzero.
                                    if ((value.wMeasure>0)&&(value.bStatus>0))
                                    {
                                        validCount ++;
                                    }

                                    j++;
                                    if (i == 0)
                                    {
                                        if (this.sensorMeasureThread != null)
                                        {

                                            this.sensorMeasureThread(ha.wDeviceRange * (float)value.wMeasure / 16384f, new EventArgs());

                                        }
                                    }
                                }

                                // With an empty batch j stays 0, so this float division yields
                                // NaN.
                                sum = sum / (float)j; //midval


                                Marshal.FreeHGlobal(valueBuffer);
                            }



                        }
                        else
                        {

                            // Slow branch: the batch is kept in valstrArray so that whole batches
                            // can be handed to sensorMeasureThreadBuffer.
                            IntPtr valueBuffer;
                            valueBuffer = Marshal.AllocHGlobal(3);

                            int i, j;
                            i = 0;
                            j = 0;

                            validCount = 0;

                            for (i = 0; i < (int)dwMeasureReady; i++)
                            {

                                Marshal.Copy(streamBytes, i * 3, valueBuffer, 3);
                                valstrArray[i] = (Core.Profiles.Profile.RF60x_STREAM_VALUE)Marshal.PtrToStructure(valueBuffer, typeof(Core.Profiles.Profile.RF60x_STREAM_VALUE));


                                if ((valstrArray[i].wMeasure>0)&&(valstrArray[i].bStatus>0))
                                {
                                    validCount ++;
                                }





                                if (i == 0)
                                {
                                    if (this.sensorMeasureThread != null)
                                    {

                                        this.sensorMeasureThread(ha.wDeviceRange * (float)valstrArray[i].wMeasure / 16384f, new EventArgs());

                                    }
                                }

                            }
                            Marshal.FreeHGlobal(valueBuffer);

                            


                            // The batch event needs slowReadCount above 1, a nonempty batch and a
                            // subscriber. validCount is recounted here over the same values.
                            if ((slowReadCount > 1) && (dwMeasureReady > 0) && (this.sensorMeasureThreadBuffer != null))
                            {

                                validCount = 0;
                                for (j = 0; j < (int)dwMeasureReady; j++)
                                {
                                    
                                    float y;
                                    y = ha.wDeviceRange * (float)valstrArray[j].wMeasure / 16384f;

                                    if ((valstrArray[j].wMeasure>0)&&(valstrArray[j].bStatus>0))
                                    {
                                        validCount ++;
                                    }

                                    // y != y holds only for NaN, and a NaN distance clears the
                                    // profile given to startMeasureThread.
                                    if (y!=y)
                                    {
                                        this.profile.Clear();
                                    }

                                }
                                this.sensorMeasureThreadBuffer(dwMeasureReady, valstrArray, new EventArgs());

                            }

                            // slowReadCount grows only while the rate is nonzero but at most 0.5
                            // and the batch held values, and it stops at 3.
                            if (currentSpeedInThread != 0)
                                if (currentSpeedInThread <= 0.5)
                                {
                                    if (slowReadCount <= 2)
                                        if (dwMeasureReady > 0)
                                       {
                                               slowReadCount++;
                                            }
                                }
                        }
                    }

                    Marshal.FreeHGlobal(measuresBuffer);

                }









            }
            else
            {

                // Recording branch: a new profile with maximum capacity is prepared for saving,
                // every decoded value is appended as a point, and SaveSpecial runs after each
                // batch.
                Core.Profiles.Profile fileProfile = new Core.Profiles.Profile();
                fileProfile.setCapacity(UInt32.MaxValue);
                fileProfile.PrepareSave();


                Monitor.Enter(fileProfile); 
                try
                {
                }
                finally
                {

                    Monitor.Exit(fileProfile);

                }





                while (isMeasureThread == true)
                {


                    // Same restart rule as the display branch: more than 50 zero-rate passes force
                    // a stream restart, and a failed restart ends the thread.
                    if (speedcounter > 50)
                    {

                        RF60x_StopStream(hRF60x, address);
                        currentSpeedInThread = 0;
                        if (RF60x_StartStream(hRF60x, address) == false)

                        {

                            if (this.sensorMeasureThreadStop != null)
                            {
                                this.sensorMeasureThreadStop(new EventArgs());
                            }
                            return;
                        }
                        speedcounter = 0;
                    }

                    IntPtr measuresBuffer;
                    measuresBuffer = Marshal.AllocHGlobal(9000);




                    UInt32 dwMeasureReady = 0;
                    UInt32 errorCount = 0;
                    RF60x_GetStreamMeasures(hRF60x, measuresBuffer, 3000, ref dwMeasureReady, ref errorCount);



                    dt2 = System.DateTime.Now;
                    ticks2 = dt2.ToFileTimeUtc();


                    speedInThread += dwMeasureReady;
                    speedInThreadR += validCount;

                    // Same once-a-second rate update as the display branch, in values per
                    // millisecond.
                    if (ticks2 - ticks1 > 10000000)
                    {

                        Int64 elapsed = ticks2 - ticks1;
                        currentSpeedInThread = (float)speedInThread / (float)elapsed * 10000;

                        if (speedInThreadR != 0)
                        {

                            currentRealSpeedInThread = (float)speedInThreadR / (float)elapsed * 10000;

                        }


                        if (this.sensorMeasureThreadTime != null)
                        {

                            this.sensorMeasureThreadTime(currentSpeedInThread, new EventArgs());
                        }


                        if (currentRealSpeedInThread > 0)
                        {
                            if (this.sensorMeasureThreadTimeReal != null)
                            {

                                this.sensorMeasureThreadTimeReal(currentRealSpeedInThread, new EventArgs());
                            }
                        }






                        if (currentSpeedInThread <= 0.5)
                        {
                            isCurrentSpeedEnought = false;
                        }
                        else
                            if (currentSpeedInThread > 0.5)
                            {
                                isCurrentSpeedEnought = true;
                            }

                        speedInThread = 0;
                        ticks1 = ticks2;
                        speedInThreadR = 0;


                    }
                    if (currentSpeedInThread == 0)
                    {
                        speedcounter++;
                    }
                    else
                    {

                        Marshal.Copy(measuresBuffer, streamBytes, 0, 9000);



                        IntPtr valueBuffer;
                        valueBuffer = Marshal.AllocHGlobal(3);



                        validCount = 0;

                        for (int i = 0; i < (int)dwMeasureReady; i++)
                        {

                        

                            Marshal.Copy(streamBytes, i * 3, valueBuffer, 3);
                        

                            valstrArray[i] = (Core.Profiles.Profile.RF60x_STREAM_VALUE)Marshal.PtrToStructure(valueBuffer, typeof(Core.Profiles.Profile.RF60x_STREAM_VALUE));


                        
                            float distance = ha.wDeviceRange * (float)valstrArray[i].wMeasure / 16384f;


                            // x is the number of points already in the profile, so points are
                            // numbered 0, 1, 2 and so on across all batches, not per batch.
                            fileProfile.AddPoint(new Point2D((float)fileProfile.points.Count, distance, 0));

                            // Without trigger mode only value 0 of each batch is forwarded. With
                            // it, every index whose decimal digits include a 0 or 5 is forwarded,
                            // such as 0, 5, 10, 15, 50 to 59 and 100, but not 3 or 23.
                            if (this.isIntTriggerMode == false)
                            {
                                if (i == 0)
                                {
                                    // distance == distance is false only for NaN, so NaN distances
                                    // are never forwarded.
                                    if (distance == distance)
                                    if (this.sensorMeasureThread != null)
                                    {

                                        this.sensorMeasureThread(distance, new EventArgs());

                                    }


                                }
                            }
                            else
                           {
                                if ((i.ToString().Contains("0") || i.ToString().Contains("5")))
                                {
                                    if (distance == distance)
                                    if (this.sensorMeasureThread != null)
                                    {

                                        this.sensorMeasureThread(distance, new EventArgs());

                                    }
                                }
                            }
                      




                        }

                        // Called once per decoded batch, after all of its points have been added.
                        fileProfile.SaveSpecial();






                        Marshal.FreeHGlobal(valueBuffer);


                        if (currentSpeedInThread != 0)
                            if (currentSpeedInThread <= 0.5)
                            {
                                if (slowReadCount <= 2)
                                    if (dwMeasureReady > 0)
                                    {
                                        slowReadCount++;
                                    }
                            }
                    }

                    Marshal.FreeHGlobal(measuresBuffer);



                }


            }



            // Reached when isMeasureThread becomes false. If stopping the stream fails, the flag
            // is cleared, listeners are told, the link is probed and the thread ends.
            SetupComm(hRF60x, 100000, 100000);
            if (!RF60x_StopStream(hRF60x, address))
            {
                isMeasureThread = false;
                if (this.sensorMeasureThreadStop != null)
                {
                    this.sensorMeasureThreadStop(new EventArgs());
                }
                this.testSensor();
                Thread.Sleep(10);
                return;
            }




            // The loops above exit only when isMeasureThread is false, so this block and the
            // polling loop below run only if the flag is true again when checked, for example
            // after another startMeasureThread call.
            if (isMeasureThread)
            {
                if (this.sensorMeasureThreadRepaint != null)
                {
                    this.sensorMeasureThreadRepaint(new EventArgs());
                }
                this.testSensor();
                Thread.Sleep(10);
            }




            //16 bit

  

            try
            {
                if (isMeasureThread)
                {
                    profile.Clear();
                }
            }
            catch (Exception)
            {

            }


            // Polling fallback: one reading per pass with a 10 ms pause, so at most about 100
            // readings a second.
            while (isMeasureThread)
            {



                UInt32 val = this.measure();

                // This is the failure marker from measure(). If the probe also fails,
                // sensorNotTested has already fired and the thread ends; otherwise
                // sensorMeasureThreadStop fires and the thread ends.
                if (val == 19191919)
                {
                    Thread.Sleep(10);

                    if (!this.testSensor())
                    {
                        return;
                    }
                    Thread.Sleep(10);
                    if (this.sensorMeasureThreadStop != null)
                    {
                        this.sensorMeasureThreadStop(new EventArgs());
                    }

                    return;
                }

                int vall = (int)val;
                // Treats readings above 32000 as signed 16-bit values, so 65535 becomes -1 and
                // 40000 becomes -25536.
                if (vall > 32000)
                {
                    vall = vall - 65536;
                }




                dt2 = System.DateTime.Now;
                ticks2 = dt2.ToFileTimeUtc();
                speedInThread += 1;

                if (ticks2 - ticks1 > 10000000)
                {
                    Int64 elapsed = ticks2 - ticks1;
                    // This rate is per second, not per millisecond as in the streaming loops: 100
                    // readings over 12000000 ticks give about 83.3.
                    currentSpeedInThread = speedInThread * 10000000f / elapsed;
                    if (this.sensorMeasureThreadTime != null)
                    {

                        this.sensorMeasureThreadTime(currentSpeedInThread, new EventArgs());
                    }

                    speedInThread = 0;
                    ticks1 = ticks2;
                }









                val1 = ha.wDeviceRange * (float)vall / 16384f;



                if (val1 == val1)
                {
                    if (this.sensorMeasureThread != null)
                    {
                        this.sensorMeasureThread(val1, new EventArgs());
                    }
                }

                Thread.Sleep(10);




            }







        }



        public bool isInMeasureThreadNow()
        {
            return isMeasureThread;
        }



        /// <summary>
        /// Probes the sensor first and returns quietly if that fails; testSensor has then already
        /// raised sensorNotTested. It stores the profile, sets the static flag and starts the
        /// stream, and only then creates a highest-priority thread on scanMeasureThread. If
        /// StartStream fails, no thread is created.
        /// </summary>
        public void startMeasureThread(Core.Profiles.Profile profile_)
        {
            if (!testSensor())
            {
                return;
            }

            profile = profile_;
            isMeasureThread = true;

            if (!RF60x_StartStream(hRF60x, address))
            {
                return;
            }

            MeasureThread = new Thread(new ThreadStart(scanMeasureThread));
            MeasureThread.Priority = ThreadPriority.Highest;
            MeasureThread.Start();
        }



        /// <summary>
        /// Sends the stop command to device address 1 and clears the flag only when a thread
        /// reference exists. It then waits 100 ms and drops the reference without joining, so the
        /// thread may still be finishing its current pass and its after-loop steps.
        /// </summary>
        public void scanMeasureStop()
        {
            RF60x_StopStream(hRF60x, 1);
            if (MeasureThread != null)
            {
                isMeasureThread = false;
            }

            Thread.Sleep(100);

            if (MeasureThread != null)
            {
                MeasureThread = null;
            }
        }




        public event SensorNotTested sensorNotTested;




        public event DiscoverReady discoverReady;



        #region structs

        /// <summary>
        /// Field order and uint sizes match the Win32 COMMTIMEOUTS block that GetCommTimeouts and
        /// SetCommTimeouts read and write by reference. All values are in milliseconds.
        /// </summary>
        public struct CommTimeOuts
        {
            public uint ReadIntervalTimeout;
            public uint ReadTotalTimeoutMultiplier;
            public uint ReadTotalTimeoutConstant;
            public uint WriteTotalTimeoutMultiplier;
            public uint WriteTotalTimeoutConstant; 
        } 


        /// <summary>
        /// One register entry. address and length locate the register, mul and div convert raw to
        /// scaled on read as raw * mul / div with rounding, min and max clamp the scaled result,
        /// and value holds the latest scaled reading.
        /// </summary>
        public class Parameter60x
        {
            public String name;
            public uint address;
            public uint type;  //0 - bool, 1-int, 2-uint16
            public uint min;
            /// <summary>
            /// Defaults to the largest uint, so an entry with no max set is never clamped from
            /// above.
            /// </summary>
            public uint max = 4294967295;
            public byte length;
            public uint mul = 1;
            public uint div = 1;
            public uint value;

            public Parameter60x()
            {
                name = "";
                address = 0;
                type = 0;
                min = 0;
                max = 4294967295;
                length = 0;
                mul = 1;
                div = 1;
                value = 0;
            }

        }

        #endregion

    }
}
