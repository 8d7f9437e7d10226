/*
 * Plain holder of settings with public defaults: a port name of "USB", speed 115200, and zero for
 * every other numeric field; nothing here validates them.
 */
using System;

namespace Scanner
{
   public class Settings650
   {

      
       public string comPort = "USB";
       public UInt32 speed = 115200;
       public UInt32 adress = 0;
       public UInt32 serial = 0;
       public UInt32 type = 0;
       public UInt32 diaposone = 0;
       public UInt32 mode = 0;
       public UInt32 baseDistance = 0;
       public UInt32 fFirstNum = 0;
       public UInt32 fSecondNum = 0;
       public UInt32 frontsCount = 0;
       public UInt32 average = 0;
       public UInt32 modify = 0;
}}
