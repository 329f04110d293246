/*
 * Reads and writes configuration registers of a digital display meter through the shared Modbus
 * master GlobalClass.mdbs over a serial port. Each method locks that object, opens the port with
 * the caller's serial settings, sends one or more function 03 reads or function 16 writes to
 * register addresses written in hexadecimal, and closes the port before leaving the lock. Read
 * methods copy registers into either a by-ref Struct.DigitalDisplay or a ClsDigitalDisplay, and
 * the paired overloads do the same work. Write methods pack fields into Int16 arrays and return
 * false when opening or closing fails. strMsg receives the master's modbusStatus text.
 */
using System;
using BaseData;
using MeterDataStructure;
using System.Threading;

namespace MeterRW
{
    /// <summary>
    /// 数字显示
    /// </summary>
    public partial  class DigitalDisplay
    {
       #region 读相关
       /// <summary>
       /// 读数字显示接线方式
       /// </summary>
       /// <param name="portName"></param>
       /// <param name="baudRate"></param>
       /// <param name="databits"></param>
       /// <param name="parity"></param>
       /// <param name="stopBits"></param>
       /// <param name="iWriteTimeOut"></param>
       /// <param name="iReadTimeOut"></param>
       /// <param name="strDeviceAddress"></param>
       /// <param name="DigitalDisplayValue"></param>
       /// <param name="strMsg"></param>
       /// <returns></returns>
        public static bool GetFactorySettingInfo_ConnectionMode(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
                     bool bResult =false;               
                   try
                   {
                              // One register at address 1001 is read. The array length drives the
                              // copy loop below, so it must stay equal to the count passed to
                              // SendFc03.
                              Int16[] iArryValue = new Int16[1];

                       // Locking the shared master keeps one call's open, request and close
                       // sequence from mixing with another method in this class that uses the same
                       // port object.
                       lock (GlobalClass.mdbs)
                           {                                  
                               // The read methods ignore Open's return value and go straight to
                               // the request, unlike the write methods further down.
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
       //功能码03 读取相应地址的寄存器的内容
                       bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "1001", 1, ref iArryValue);   //1001
            // Only the failure branch does anything: it copies the master's status text into
            // strMsg. On success strMsg is left as the caller passed it.
            if (bResult==true)
                      {
                            bResult = true;
                           }
                        else
                       {
                          strMsg = GlobalClass.mdbs.modbusStatus;
                           }            
                  // The port is closed inside the lock on both outcomes and before any field is
                  // assigned.
                  GlobalClass.mdbs.Close();
              }
            if (bResult)
             {
                   // The loop maps register index to field. With a single register only case 0
                   // runs, so ConnectionMode receives the raw 16-bit value from 1001.
                   for (int ifor = 0; ifor < iArryValue.Length; ifor++)
                       {
                         switch(ifor)
                      {
                         case 0:
                            DigitalDisplayValue.ConnectionMode = iArryValue[ifor];
                               break;
                             }                    
                      }
           }
            else
             {                                               
                 // A failed read resets ConnectionMode to 0, so callers must check the returned
                 // bool to tell a failure from a device that reports 0.
                 DigitalDisplayValue.ConnectionMode = 0;               
             }       
            return bResult;
        }
         catch(Exception e)
                {    
                  // In this method the catch closes the port again before rethrowing.
                  GlobalClass.mdbs.Close();
                  throw e;
              }
        }
        
        //只数字显示的模型和基地址
       public static bool GetFactorySettingInfo2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
                     bool bResult =false;               
                   try
                   {
                        // Four registers from 1005 onward arrive here in this order: U_Two,
                        // U_Two_Dot, I_Two, I_Two_Dot. SetSignalInput2 writes the same four fields
                        // back to the same address.
                        Int16[] iArryValue = new Int16[4];
                        // The two registers at 100C hold mLampShowOnOff and VA. The initial zeros
                        // remain if the second read is never made.
                        Int16[] iArryValue1 = { 0,0  };
                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                               // If this first read fails, the 100C read is skipped and strMsg
                               // takes the status from the 1005 request.
                               bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "1005", 4, ref iArryValue);   //1005
                               if(bResult)
                                  {
                                      // A 111 ms pause separates the two requests while the port
                                      // stays open.
                                      Thread.Sleep(111); 
                                       bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "100C", 2, ref iArryValue1);   //100C
                            
                                        // A failure of the second read leaves bResult false, so
                                        // the fields are zeroed below even though the 1005 values
                                        // were already received.
                                        if (bResult==false)
                                              {                              
                                                   strMsg = GlobalClass.mdbs.modbusStatus;
                                               }
                                   }
                                 else
                                   {                              
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                    }
                                GlobalClass.mdbs.Close();
                           }
            if (bResult)
             {
                   // Example: if registers 1005–1008 return 220, 1, 5, 2, the loop sets U_Two=220,
                   // U_Two_Dot=1, I_Two=5 and I_Two_Dot=2.
                   for (int ifor = 0; ifor < iArryValue.Length; ifor++)
                       {
                         switch(ifor)
                      {                                                                            
                         case 0:
                            DigitalDisplayValue.U_Two = iArryValue[ifor];
                               break;
                          case 1:
                            DigitalDisplayValue.U_Two_Dot = iArryValue[ifor];
                               break;
                          case 2:
                            DigitalDisplayValue.I_Two = iArryValue[ifor];                           
                               break;
                          case 3:
                            DigitalDisplayValue.I_Two_Dot = iArryValue[ifor];                           
                               break;                                                                                                                                                                                                                                                                                                                                            
                             }                    
                      }
                   // The 100C pair is copied outside the loop because it lives in its own array.
                   DigitalDisplayValue.mLampShowOnOff = iArryValue1[0];
                   DigitalDisplayValue.VA = iArryValue1[1];   
           }
            else
             {
                 // On failure the four signal fields and mLampShowOnOff are zeroed. VA is not
                 // assigned here and keeps whatever value the caller's value already held.
                 DigitalDisplayValue.U_Two = 0;
                 DigitalDisplayValue.U_Two_Dot = 0;
                 DigitalDisplayValue.I_Two = 0;
                 DigitalDisplayValue.I_Two_Dot = 0;
                 DigitalDisplayValue.mLampShowOnOff = 0;                                                     
             }       
            return bResult;
        }
         catch(Exception e)
                {    
                  throw e;
              }
        }
        
       //带数字显示的模型和基地址
       public static bool GetFactorySettingInfo2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
                     // Same two reads, pause and field mapping as the Struct overload above. Here
                     // the fields are set on the ClsDigitalDisplay instance passed in, not on a
                     // by-ref copy.
                     bool bResult =false;               
                   try
                   {
                        // Register 1005 plus three more: U_Two, U_Two_Dot, I_Two, I_Two_Dot, in
                        // that order.
                        Int16[] iArryValue = new Int16[4];
                        Int16[] iArryValue1 = { 0,0  };
                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                               // Any failure stops the sequence and records modbusStatus in
                               // strMsg. The second request is sent only after the first succeeds.
                               bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "1005", 4, ref iArryValue);   //1005
                               if(bResult)
                                  {
                                      // The same 111 ms pause between the 1005 and 100C requests
                                      // as in the Struct overload.
                                      Thread.Sleep(111); 
                                       bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "100C", 2, ref iArryValue1);   //100C
                            
                                        if (bResult==false)
                                              {                              
                                                   strMsg = GlobalClass.mdbs.modbusStatus;
                                               }
                                   }
                                 else
                                   {                              
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                    }
                                // Closing happens before any decoding, so a throw while assigning
                                // fields happens with the port already closed.
                                GlobalClass.mdbs.Close();
                           }
            if (bResult)
             {
                   for (int ifor = 0; ifor < iArryValue.Length; ifor++)
                       {
                         switch(ifor)
                      {                                                                            
                         case 0:
                            DigitalDisplayValue.U_Two = iArryValue[ifor];
                               break;
                          case 1:
                            DigitalDisplayValue.U_Two_Dot = iArryValue[ifor];
                               break;
                          case 2:
                            DigitalDisplayValue.I_Two = iArryValue[ifor];                           
                               break;
                          case 3:
                            DigitalDisplayValue.I_Two_Dot = iArryValue[ifor];                           
                               break;                                                                                                                                                                                                                                                                                                                                            
                             }                    
                      }
                   // mLampShowOnOff comes from 100C and VA from 100D.
                   DigitalDisplayValue.mLampShowOnOff = iArryValue1[0];
                   DigitalDisplayValue.VA = iArryValue1[1];   
           }
            else
             {
                 // VA is again left unchanged on failure, while the other five fields drop to 0.
                 DigitalDisplayValue.U_Two = 0;
                 DigitalDisplayValue.U_Two_Dot = 0;
                 DigitalDisplayValue.I_Two = 0;
                 DigitalDisplayValue.I_Two_Dot = 0;
                 DigitalDisplayValue.mLampShowOnOff = 0;                                                     
             }       
            return bResult;
        }
         catch(Exception e)
                {    
                  throw e;
              }
        }
        //带模拟输出功能的
       public static bool GetFactorySettingInfo3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
                     bool bResult =false;               
                   try
                   {
                        // Three consecutive registers from 1009 map to AO_1_Model, AO_2_Model and
                        // AO_3_Model in that order.
                        Int16[] iArryValue = new Int16[3]; //模拟输出1模型  模拟输出2模型  模拟输出3模型
                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                               bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "1009", 3, ref iArryValue);   //1009 模拟输出1模型  模拟输出2模型  模拟输出3模型
                               // The success branch is empty. Only a failed read writes
                               // modbusStatus into strMsg.
                               if (bResult==true)
                                  {
                                   }
                                 else
                                   {                              
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                    }
                                GlobalClass.mdbs.Close();
                           }
            if (bResult)
             {
                   // Example: if 1009–100B return 1, 0, 2, then AO_1_Model=1, AO_2_Model=0 and
                   // AO_3_Model=2.
                   for (int ifor = 0; ifor < iArryValue.Length; ifor++)
                       {
                         switch(ifor)
                      {                                                                            
                         case 0:
                            DigitalDisplayValue.AO_1_Model = iArryValue[ifor];
                               break;
                          case 1:
                            DigitalDisplayValue.AO_2_Model = iArryValue[ifor];
                               break;
                          case 2:
                            DigitalDisplayValue.AO_3_Model = iArryValue[ifor];                           
                               break;                                                                                                                                                                                                                                                                                                                                                                                        
                             }                    
                      }
           }
            else
             {
                 // All three model fields are reset to 0 when the read fails.
                 DigitalDisplayValue.AO_1_Model = 0;
                 DigitalDisplayValue.AO_2_Model = 0;
                 DigitalDisplayValue.AO_3_Model = 0;                                                                                           
             }       
            return bResult;
        }
         catch(Exception e)
                {    
                  throw e;
              }
        }
        
       //带模拟输出功能的
       public static bool GetFactorySettingInfo3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
                     // Same 1009 read and field mapping as the Struct overload, applied to the
                     // ClsDigitalDisplay instance passed in.
                     bool bResult =false;               
                   try
                   {
                        Int16[] iArryValue = new Int16[3]; //模拟输出1模型  模拟输出2模型  模拟输出3模型
                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                               // Three registers are requested, matching the length of iArryValue
                               // that bounds the copy loop.
                               bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "1009", 3, ref iArryValue);   //1009 模拟输出1模型  模拟输出2模型  模拟输出3模型
                               if (bResult==true)
                                  {
                                   }
                                 else
                                   {                              
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                    }
                                // The port is closed whether or not the read succeeded.
                                GlobalClass.mdbs.Close();
                           }
            if (bResult)
             {
                   for (int ifor = 0; ifor < iArryValue.Length; ifor++)
                       {
                         switch(ifor)
                      {                                                                            
                         case 0:
                            DigitalDisplayValue.AO_1_Model = iArryValue[ifor];
                               break;
                          case 1:
                            DigitalDisplayValue.AO_2_Model = iArryValue[ifor];
                               break;
                          case 2:
                            DigitalDisplayValue.AO_3_Model = iArryValue[ifor];                           
                               break;                                                                                                                                                                                                                                                                                                                                                                                        
                             }                    
                      }
           }
            else
             {
                 // Failure zeroes all three model fields on the object.
                 DigitalDisplayValue.AO_1_Model = 0;
                 DigitalDisplayValue.AO_2_Model = 0;
                 DigitalDisplayValue.AO_3_Model = 0;                                                                                           
             }       
            return bResult;
        }
         catch(Exception e)
                {    
                  throw e;
              }
        }
       #endregion


       #region 写相关
       /// <summary>
       /// Reads the version text from the block at FF00 in one of two ways. It then splits the text
       /// into SoftWareVersion, MeterType, SoftWareVersion1 and SoftWareVersion2.
       /// </summary>
       public static bool GetSoftWareVersion(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
               bool bResult = false;
               // IsF000 starts true. It becomes false only when both 8-register halves read
               // successfully and differ within their first 8 bytes. In every other case the
               // method falls back to a single 16-register read from FF00.
               bool IsF000 = true;           
               try
                   {
                         //FF00-32
                        byte[] bArryValue = new byte[32];
                      // Each register is 2 bytes, so the 8-register halves at FF00 and FF08 fill
                      // exactly 16 bytes each, and the 32-byte bArryValue matches one 16-register
                      // read.
                      byte[][] iAryinputPara = new byte[2][];
                       for (int i = 0; i < 2; i++)
                         {
                              iAryinputPara[i] = new byte[16]; 
                          }

                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                                       // This SendFc03 overload fills a byte array rather than
                                       // Int16 values.
                                       bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 8, ref iAryinputPara[0]);   
                                       if (bResult)
                                         {                                    
                                        
                                           // FF08 is requested only if FF00 succeeded. Either
                                           // failure puts modbusStatus in strMsg and leaves
                                           // bResult false.
                                           bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF08", 8, ref iAryinputPara[1]);
                                             if(bResult)
                                                  {
                                                    bResult = true;
                                                  }
                                                  else
                                                   {                                    
                                                 strMsg = GlobalClass.mdbs.modbusStatus;
                                                   }                                 
                                        }
                                   else
                                     {                                    
                                      strMsg = GlobalClass.mdbs.modbusStatus;
                                     }
                                        if (bResult)
                                             {
                                               // Only bytes 0–7 of each 16-byte half are compared.
                                               // The first mismatch clears IsF000 and ends the
                                               // loop.
                                               for (int i = 0; i < 8; i++)
                                                {
                                                    if (iAryinputPara[0][i] != iAryinputPara[1][i])
                                                       {
                                                            IsF000 = false;
                                                          break;
                                                        }                                                                                                         
                                                 }                                                                
                                            }
                                       // This branch also runs when either half failed, because
                                       // IsF000 is still true. The full read's outcome then
                                       // decides bResult and strMsg.
                                       if (IsF000)
                                         {
                                   // Sixteen registers fill all 32 bytes of bArryValue in one
                                   // request, replacing the split result.
                                   bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 16, ref bArryValue);
                                      if (bResult)
                                        {
                                          bResult = true;
                                         }
                                        else
                                       {
                                            bResult = false;                                    
                                      strMsg = GlobalClass.mdbs.modbusStatus;
                                       }  
                                  }               

                    // A failed Close overwrites strMsg with the closing status but does not change
                    // bResult.
                    if (GlobalClass.mdbs.Close() !=true)               
                      {strMsg = GlobalClass.mdbs.modbusStatus;}
            
         }
            if (bResult)
                       {
                          // When the halves differ, bytes 0–15 come from FF00 and bytes 16–31 from
                          // FF08. For example, byte 5 of the second half lands at index 16*1+5=21.
                          if (!IsF000)
                             {
                        for (int i = 0; i < 2; i++)
                                 {
                             for (int j = 0; j < 16;j++ )
                                  { 
                                    bArryValue[i * 16 + j] = iAryinputPara[i][j];
                                    }
                                  }
                               } 
                     // The bytes are decoded with Encoding.Default, whose code page depends on the
                     // runtime and system, and NUL padding is removed so a shorter text has no
                     // trailing zeros.
                     DigitalDisplayValue.SoftWareVersion  = System.Text.Encoding.Default.GetString(bArryValue).Replace("\0", "");
                     // MeterType is the text before the first dot. Text with no dot gives IndexOf
                     // -1, so Substring throws ArgumentOutOfRangeException, which the catch
                     // rethrows.
                     DigitalDisplayValue.MeterType = DigitalDisplayValue.SoftWareVersion.Substring(0, DigitalDisplayValue.SoftWareVersion.IndexOf('.'));
                     // Example: decoded text X1.2.3 gives MeterType X1, SoftWareVersion1 2 and
                     // SoftWareVersion2 3. With fewer parts, the missing version fields keep their
                     // previous values.
                     string[] strSoftWareVersion = DigitalDisplayValue.SoftWareVersion.Split(new char[] { '.' });
                   if (strSoftWareVersion.Length >= 2)
                       DigitalDisplayValue.SoftWareVersion1 = strSoftWareVersion[1];
                     if (strSoftWareVersion.Length >= 3)
                       DigitalDisplayValue.SoftWareVersion2 = strSoftWareVersion[2];                    
       }
            else
            {
                // On failure no version field is touched, false is returned, and strMsg holds the
                // last status text recorded.
                return false;
            }
            return bResult;
        }
         catch(Exception e)
                {    
                  throw e;
              }

       }

       /// <summary>
       /// Same split-or-full read and text parsing as the Struct overload, writing into the
       /// ClsDigitalDisplay instance passed in.
       /// </summary>
       public static bool GetSoftWareVersion(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
               {
               bool bResult = false;
               // The same IsF000 rule applies: the single 16-register read runs unless both halves
               // succeed and differ in their first 8 bytes.
               bool IsF000 = true;           
               try
                   {
                         //FF00-32
                        byte[] bArryValue = new byte[32];
                      byte[][] iAryinputPara = new byte[2][];
                       for (int i = 0; i < 2; i++)
                         {
                              iAryinputPara[i] = new byte[16]; 
                          }

                       lock (GlobalClass.mdbs)
                           {                                  
                               GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                                       // The first 8-register half comes from FF00 as 16 bytes.
                                       bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 8, ref iAryinputPara[0]);   
                                       if (bResult)
                                         {                                    
                                        
                                           bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF08", 8, ref iAryinputPara[1]);
                                             if(bResult)
                                                  {
                                                    bResult = true;
                                                  }
                                                  else
                                                   {                                    
                                                 strMsg = GlobalClass.mdbs.modbusStatus;
                                                   }                                 
                                        }
                                   else
                                     {                                    
                                      strMsg = GlobalClass.mdbs.modbusStatus;
                                     }
                                        // The halves are compared only when both reads succeeded.
                                        if (bResult)
                                             {
                                               for (int i = 0; i < 8; i++)
                                                {
                                                    if (iAryinputPara[0][i] != iAryinputPara[1][i])
                                                       {
                                                            IsF000 = false;
                                                          break;
                                                        }                                                                                                         
                                                 }                                                                
                                            }
                                       if (IsF000)
                                         {
                                   // The full read replaces the halves, and its status decides the
                                   // outcome.
                                   bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 16, ref bArryValue);
                                      if (bResult)
                                        {
                                          bResult = true;
                                         }
                                        else
                                       {
                                            bResult = false;                                    
                                      strMsg = GlobalClass.mdbs.modbusStatus;
                                       }  
                                  }               

                    // This overload ignores Close's return value, so strMsg keeps the status from
                    // the reads.
                    GlobalClass.mdbs.Close();            
         }
            if (bResult)
                       {
                          // When the halves differed, they are concatenated into bArryValue in
                          // FF00, FF08 order.
                          if (!IsF000)
                             {
                        for (int i = 0; i < 2; i++)
                                 {
                             for (int j = 0; j < 16;j++ )
                                  { 
                                    bArryValue[i * 16 + j] = iAryinputPara[i][j];
                                    }
                                  }
                               } 
                  DigitalDisplayValue.SoftWareVersion =System.Text.Encoding.Default.GetString(bArryValue).Replace("\0", "");
                     // This throws for text without a dot, as in the Struct overload.
                     DigitalDisplayValue.MeterType = DigitalDisplayValue.SoftWareVersion.Substring(0, DigitalDisplayValue.SoftWareVersion.IndexOf('.'));
                     string[] strSoftWareVersion = DigitalDisplayValue.SoftWareVersion.Split(new char[] { '.' });
                   if (strSoftWareVersion.Length >= 2)
                       DigitalDisplayValue.SoftWareVersion1 = strSoftWareVersion[1];
                     if (strSoftWareVersion.Length >= 3)
                       DigitalDisplayValue.SoftWareVersion2 = strSoftWareVersion[2];                    
                     }
                     else
                     {
                         // A failed read returns false without changing any version field on the
                         // object.
                         return false;
                     }
                     return bResult;
               }
         catch(Exception e)
                {    
                  throw e;
              }
        }
       /// <summary>
       /// 设置系统参数
       /// </summary>
       /// <param name="portName"></param>
       /// <param name="baudRate"></param>
       /// <param name="databits"></param>
       /// <param name="parity"></param>
       /// <param name="stopBits"></param>
       /// <param name="iWriteTimeOut"></param>
       /// <param name="iReadTimeOut"></param>
       /// <param name="strDeviceAddress"></param>
       /// <param name="DigitalDisplayValue"></param>
       /// <param name="strMsg"></param>
       /// <returns></returns>
        public static bool SetSystemSetting(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                Int16[] iAryinputPara;
                Int16[] iAryinputPara2;
                lock (GlobalClass.mdbs)
                {                  
                    // Registers 800 and 801 take CycShowInterval and LEDLighteness. RangeAbility
                    // goes alone to 805, so 802–804, which SetCommParameter writes, are not
                    // touched here.
                    iAryinputPara= new Int16[2];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.CycShowInterval;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.LEDLighteness;
                    iAryinputPara2= new Int16[1];
                    iAryinputPara2[0] = (Int16)DigitalDisplayValue.RangeAbility;
                    // The write methods check Open and return false at once when it fails, leaving
                    // strMsg unchanged.
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // strMsg is refreshed after each write, so it always describes the most
                        // recent request.
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "800", 2, iAryinputPara);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (bResult)
                        {
                            // Register 805 is written only after the 800–801 write succeeded.
                            bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "805", 1, iAryinputPara2);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed Close returns false even if both writes succeeded.
                            if (GlobalClass.mdbs.Close() != true)
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
                        }
                        else
                        {
                            // After a failed first write the port is still closed, and the write's
                            // false result is returned when Close succeeds.
                            if (GlobalClass.mdbs.Close() != true)
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
                            
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
       //set port communication
        public static bool SetCommParameter(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                Int16[] iAryinputPara;
              
                lock (GlobalClass.mdbs)
                {                  
                    // DeviceAddress, BaudRate and DataFormat go to 802–804 in one write. Each
                    // value is cast to Int16, so it must fit in a 16-bit register.
                    iAryinputPara= new Int16[3];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.DeviceAddress;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.BaudRate;
                    iAryinputPara[2] = (Int16)DigitalDisplayValue.DataFormat;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // This method never assigns strMsg, so callers get only the bool result.
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "802", 3, iAryinputPara);                        
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
       //扩展模块通信
       public static bool SetExpansionModule_Communication(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {    
                bool bResult = false;
                Int16[] iAryinputPara;                              
                    
                lock (GlobalClass.mdbs)
                {                   
                    iAryinputPara = new Int16[1];                   
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.ExpansionModule_Communication;
                    // Shifting by 8 moves ExpansionModule_Communication into the high byte. For
                    // example, 3 becomes 0x0300 = 768 before the low byte is added.
                    iAryinputPara[0] <<= 8;
                    // The low byte is built as a bit string. It is the text of
                    // ExpansionModule_Communication_Working and Have38400_2, followed by
                    // SamplingSpeed in binary padded to two digits and passed through
                    // StringDaoZhi. The whole string is right-padded with zeros to 8 characters,
                    // passed through StringDaoZhi again and parsed base 2. Every piece must yield
                    // only 0 and 1 characters, or Convert.ToInt16 throws FormatException. For
                    // example, SamplingSpeed 2 gives 10 before its own StringDaoZhi call, and an
                    // 8-digit binary value is at most 255.
                    iAryinputPara[0] += Convert.ToInt16(BaseData.BaseData.StringDaoZhi((DigitalDisplayValue.ExpansionModule_Communication_Working.ToString()+DigitalDisplayValue.Have38400_2.ToString()+BaseData.BaseData.StringDaoZhi(Convert.ToString(DigitalDisplayValue.SamplingSpeed,2).PadLeft(2,'0'))).PadRight(8,'0')),2);

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // Register 915 sits just before the 916–917 pair written by
                        // SetSecondModbusRTUSCI.
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "915", 1, iAryinputPara);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // A failed Close replaces the write's status in strMsg with the closing
                        // status and returns false.
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
       //第二路 Modbus-RTU/SCI通信参数
       public static bool SetSecondModbusRTUSCI(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                              
                    
                lock (GlobalClass.mdbs)
                {                   
                    iAryinputPara = new Int16[2];
                    // Each register carries two settings combined by TwoIntToShort in the argument
                    // order shown: BaudRate2 with DeviceAddress2 at 916, and SCI0 with DataFormat2
                    // at 917.
                    iAryinputPara[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.BaudRate2, DigitalDisplayValue.DeviceAddress2);
                    iAryinputPara[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SCI0, DigitalDisplayValue.DataFormat2);
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "916", 2, iAryinputPara);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // A failed Close overwrites strMsg with the closing status and returns
                        // false regardless of the write result.
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //TCPIP
       public static bool SetTCPIP(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                Int16[] iAryinputPara2;
                Int16[] iAryinputPara3;  
                    
                lock (GlobalClass.mdbs)
                {                   
                    iAryinputPara = new Int16[4];
                    iAryinputPara2 = new Int16[4];
                    iAryinputPara3 = new Int16[3];
                    // Octets are passed to TwoIntToShort in pairs, higher index first. IP1/IP0 and
                    // IP3/IP2 fill 918–919, and the subnet mask pairs fill 91A–91B.
                    iAryinputPara[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.IP1, DigitalDisplayValue.IP0);
                    iAryinputPara[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.IP3, DigitalDisplayValue.IP2);
                    iAryinputPara[2] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SubnetMask1, DigitalDisplayValue.SubnetMask0);
                    iAryinputPara[3] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SubnetMask3, DigitalDisplayValue.SubnetMask2);
                    // Gateway at 91C–91D and DNS at 91E–91F form the second four-register block.
                    iAryinputPara2[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.Gateway1, DigitalDisplayValue.Gateway0);
                    iAryinputPara2[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.Gateway3, DigitalDisplayValue.Gateway2);
                    iAryinputPara2[2] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.DNS1, DigitalDisplayValue.DNS0);
                    iAryinputPara2[3] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.DNS3, DigitalDisplayValue.DNS2);
                    // MAC parts are hex strings parsed with Convert.ToInt32(s, 16). A non-hex
                    // character throws FormatException before the port is opened. Registers
                    // 920–922 take the three packed pairs.
                    iAryinputPara3[0] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress1, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress0, 16));
                    iAryinputPara3[1] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress3, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress2, 16));
                    iAryinputPara3[2] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress5, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress4, 16));
                    // All packing is done before the port opens, so a parse error never leaves the
                    // port open.
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // The three writes are chained, so a failed block stops the rest while
                        // earlier blocks stay written on the device. bResult becomes true only if
                        // all three succeed.
                        if (GlobalClass.mdbs.SendFc16(strDeviceAddress, "918", 4, iAryinputPara))
                        {
                            if(GlobalClass.mdbs.SendFc16(strDeviceAddress, "91C", 4, iAryinputPara2))
                            {
                                if(GlobalClass.mdbs.SendFc16(strDeviceAddress, "920", 3, iAryinputPara3))
                                {
                                  bResult = true;
                                }
                            }
                        }                        
                        // strMsg gets the status of whichever request ran last, successful or not.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }        
               
       //数字信号源1
       public static bool SetSignalInput1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                   
                lock (GlobalClass.mdbs)
                {                   
                    // Five consecutive registers from 806: kLampShowOnOff, U_One, U_One_Dot,
                    // I_One, I_One_Dot. The other SetSignalInput1 variants write subsets of this
                    // same layout.
                    iAryinputPara = new Int16[5];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.kLampShowOnOff;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.U_One;
                    iAryinputPara[2] = (Int16)DigitalDisplayValue.U_One_Dot;
                    iAryinputPara[3] = (Int16)DigitalDisplayValue.I_One;
                    iAryinputPara[4] = (Int16)DigitalDisplayValue.I_One_Dot;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 5, iAryinputPara);                        
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // A failed Close returns false but keeps the write's status in strMsg.
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //数字信号源1  mLampShowOnOff>1,功率因素为0.5的信号输出
       public static bool SetSignalInput1_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                   
                lock (GlobalClass.mdbs)
                {                   
                    // The write starts at 807, so the kLampShowOnOff register at 806 keeps its
                    // device value and only the voltage and current pairs change.
                    iAryinputPara = new Int16[4];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.U_One;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.U_One_Dot;
                    iAryinputPara[2] = (Int16)DigitalDisplayValue.I_One;
                    iAryinputPara[3] = (Int16)DigitalDisplayValue.I_One_Dot;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // Four registers, 807–80A, are written in one request.
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "807", 4, iAryinputPara);                        
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //数字信号源1  mLampShowOnOff=1
       public static bool SetSignalInput1_I(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                   
                lock (GlobalClass.mdbs)
                {                   
                    iAryinputPara = new Int16[1];
                    // First kLampShowOnOff is written alone to 806.
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.kLampShowOnOff;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 1, iAryinputPara);
                        // I_One and I_One_Dot go to 809–80A only if the 806 write succeeded,
                        // skipping the U_One pair at 807–808.
                        if (bResult)
                        {
                            // The one-register array is replaced by a new two-element array for
                            // the second write.
                            iAryinputPara = null;
                            iAryinputPara = new Int16[2];
                                iAryinputPara[0] = (Int16)DigitalDisplayValue.I_One;
                                iAryinputPara[1] = (Int16)DigitalDisplayValue.I_One_Dot;
                                bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "809", 2, iAryinputPara);
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                // Both branches close the port and then fall through to return
                                // bResult, unless Close fails.
                                if (GlobalClass.mdbs.Close() != true)
                                {
                                    return false;
                                }
                                else
                                {
                                }
                            }
                            else
                            {
                            // If the 806 write fails, the current pair is not sent and strMsg
                            // takes the failure status.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() != true)
                                {
                                    return false;
                                }
                                else
                                {
                                }
                            }
                            return bResult;
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //数字信号源1  mLampShowOnOff=2
       public static bool SetSignalInput1_U(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                   
                lock (GlobalClass.mdbs)
                {                   
                    // Writes 806–808, kLampShowOnOff plus the voltage pair, leaving I_One and
                    // I_One_Dot at 809–80A unchanged on the device.
                    iAryinputPara = new Int16[3];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.kLampShowOnOff;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.U_One;
                    iAryinputPara[2] = (Int16)DigitalDisplayValue.U_One_Dot;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 3, iAryinputPara);                        
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            return false;
                        }
                        else
                        {
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //数字信号源2
       public static bool SetSignalInput2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool bResult = false;

                Int16[] iAryinputPara;
                   
                lock (GlobalClass.mdbs)
                {                   
                    // Writes back the four fields that GetFactorySettingInfo2 reads from
                    // 1005–1008. mLampShowOnOff and VA at 100C are not written here.
                    iAryinputPara = new Int16[4];
                    iAryinputPara[0] = (Int16)DigitalDisplayValue.U_Two;
                    iAryinputPara[1] = (Int16)DigitalDisplayValue.U_Two_Dot;
                    iAryinputPara[2] = (Int16)DigitalDisplayValue.I_Two;
                    iAryinputPara[3] = (Int16)DigitalDisplayValue.I_Two_Dot;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut) == true)
                    {
                        // The four values go out in one request, matching the read order, so a
                        // read-modify-write round trip keeps each field in its own register.
                        bResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 4, iAryinputPara);                        
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (GlobalClass.mdbs.Close() != true)
                        {
                            return false;
                        }
                        else
                        {                            
                            return bResult;
                        }
                    }
                    else
                    {
                        return false;
                    }                
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

    }
}
