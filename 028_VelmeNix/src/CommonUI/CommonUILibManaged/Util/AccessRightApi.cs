/*
 * Grants an account rights on a file or folder by rebuilding its DACL through Advapi32 calls.
 * AddAccessRights resolves the account name to a SID and reads the file's DACL. It then builds a
 * new ACL in unmanaged memory: explicit ACEs first, minus those for the same SID, then a new
 * inheritable access-allowed ACE, then every ACE from the first inherited one onward. The new ACL
 * goes into a fresh absolute security descriptor, which also takes the old descriptor's
 * auto-inherit or protected bits, and is written back. Every failure becomes a caught exception,
 * so the caller sees only true or false.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace AccessRightApi
{   
	internal class AccessRight
	{
        /// <summary>
        /// Called twice: first with a null SID buffer and zero sizes so it reports the needed SID
        /// and domain sizes in cbsid and cbdomainLength, then with buffers of those sizes.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool LookupAccountName(
            string lpSystemName,	// 开放账号的系统名称 (欲设置存取权限的主机名)
            string lpAccountName,	// 账号名 (使用者的名字)
            IntPtr psid,	        // 指向结构SID的指针
            ref int cbsid,	        // 指向变量cbsid的指针
            StringBuilder domainName,	// 指向domain字符串的指针
            ref int cbdomainLength,		// 指向变量cbdomainLength的指针
            ref int use);				// 指向SID_USE_TYPE枚举变量的指针

        /// <summary>
        /// Same two-call protocol: nLength 0 reports the needed size in lpnLengthNeeded, then a
        /// buffer of that size receives the self-relative descriptor.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool GetFileSecurity(
            string lpFileName,			// 安全描述符的文件名
            int RequestedInformation,	// 请求信息
            IntPtr pSecurityDescriptor,	// 指向SECURITY_DESCRIPTOR结构的指针
            int nLength,				// 描述符缓冲区的大小
            ref uint lpnLengthNeeded);	// 返回所需描述符缓冲区的大小

        [DllImport ("Advapi32.Dll")]
        public static extern bool InitializeSecurityDescriptor(
            ref SECURITY_DESCRIPTOR pSecurityDescriptor,	//SECURITY_DESCRIPTOR结构指针  
            uint dwRevision);	//安全描述符结构的修订级别  

        [DllImport ("Kernel32.Dll")]
        public static extern uint GetLastError();

        /// <summary>
        /// pDacl is set to point inside the descriptor buffer rather than to a copy, so that buffer
        /// must stay allocated while the old DACL is read.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool GetSecurityDescriptorDacl(
            IntPtr pSecurityDescriptor,	//指向安全描述符中DACL的指针  
            ref bool lpbDaclPresent,	//DACL存在标志  
            ref IntPtr pDacl,			//指向SECURITY_DESCRIPTOR结构的指针   
            ref bool lpbDaclDefaulted );//DACL缺省标志

        [DllImport ("Advapi32.Dll")]
        public static extern bool GetAclInformation(
            IntPtr pAcl,	//指向ACL属性的指针  
            ref ACL_SIZE_INFORMATION pAclInformation,	//指向ACL_SIZE_INFORMATION结构的指针  
            uint nAclInformationLength,	//ACL信息缓冲区大小  
            ACL_INFORMATION_CLASS dwAclInformationClass);	//请求信息类型

        [DllImport ("Advapi32.Dll")]
        public static extern bool InitializeAcl(
            IntPtr pAcl,	//指向ACL的指针  
            uint nAclLength,//ACL缓冲区长度，字节计算  
            uint dwAclRevision);	//ACL版本   

        [DllImport ("Advapi32.Dll")]
        public static extern bool GetAce(
            IntPtr pAcl, //ACL在结构中的指针   
            uint dwAceIndex,	//确定被查询ACE的索引  
            ref IntPtr pAce	//获得指向ACE的指针  
            );

        /// <summary>
        /// A dwStartingAceIndex of MAXDWORD appends at the end of the list; nAceListLength is taken
        /// from the copied ACE's own AceSize.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool AddAce(
            IntPtr pAcl,	//指向ACL的指针  
            uint dwAceRevision,	//ACL版本号  
            uint dwStartingAceIndex,	//被插入ACE的位置  
            IntPtr pAceList,	//指向包含添加ACE的缓冲区指针，每一ACE记录需为BYTE类型对齐  
            uint nAceListLength	//添加ACE的字节数  
            );

        [DllImport ("Advapi32.Dll")]
        public static extern bool EqualSid(
            IntPtr pSid1,	//testing SID的指针  
            IntPtr pSid2 //to compared SID的指针  
            );

        /// <summary>
        /// Fails if the ACL buffer lacks room, which is why the new ACL size adds one ACE plus the
        /// SID length.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool AddAccessAllowedAceEx(
            IntPtr pAcl,
                uint dwAceRevision,
                uint AceFlags,
                uint AccessMask,
                IntPtr pSid);

        [DllImport ("Advapi32.Dll")]
        public static extern bool SetSecurityDescriptorControl(
            ref SECURITY_DESCRIPTOR pSecurityDescriptor,	//[in] 安全描述符指针
            System.UInt16 ControlBitsOfInterest,	//[in] 需要设置的位的掩码
            System.UInt16 ControlBitsToSet);	//[in] 值

        [DllImport ("Advapi32.Dll")]
        public static extern bool GetSecurityDescriptorControl(
            IntPtr pSecurityDescriptor,	//[in] 安全描述符指针
            ref System.UInt16 pControl,	//[out] 安全描述符当前的状态值，见S_D_C
            ref uint lpdwRevision);	//[out] 安全描述符的修订号

        [DllImport ("Advapi32.Dll")]
        public static extern bool SetFileSecurity(
            string lpFileName,	//[in] 文件名
            Int32 SecurityInformation,	//SE_*_SECURITY_INFORMATION标志的位域，用于指定修改安全描述符的哪部分  
            //如果需要设置自主访问控制列表（ACL）请使用DACL_SECURITY_INFORMATION  
            //自主ACL中包含了访问权限和审核信息，使用SACL_SECURITY_INFORMATION开关设置  
            ref SECURITY_DESCRIPTOR pSecurityDescriptor	//[in] 安全描述符  
            );

        /// <summary>
        /// The absolute descriptor stores the pDacl pointer instead of copying the list, so the ACL
        /// memory must outlive every use of sd.
        /// </summary>
        [DllImport ("Advapi32.Dll")]
        public static extern bool SetSecurityDescriptorDacl(
            ref SECURITY_DESCRIPTOR pSecurityDescriptor,	//[in] 安全描述符  
            bool bDaclPresent,	//[in] true表示拥有DACL  
            IntPtr pDacl,	//[in] 访问控制列表  
            bool bDaclDefaulted	//[in] 如果由默认机制取得DACL，则设为true  
            );

        [DllImport ("advapi32")]
        public static extern void FreeSid(
            IntPtr pSid	//[in] SID的指针  
            );

        [DllImport ("Advapi32.Dll")]
        public static extern uint GetLengthSid(
            IntPtr pSid	//[in] 一个有效SID的指针  
            );


        /// <summary>
        /// First 4 bytes of every ACE; AceSize is the whole ACE length including its SID.
        /// </summary>
        [StructLayout (LayoutKind.Sequential)]
        public struct ACE_HEADER
        {
            public byte AceType;
            public byte AceFlags;
            public ushort AceSize;
        }

        /// <summary>
        /// Fixed 8-byte ACL header, the bytes an empty ACL uses.
        /// </summary>
        [StructLayout (LayoutKind.Sequential)]
        public struct ACL
        {
            public byte AclRevision;
            public byte Sbz1;
            public ushort AclSize;
            public ushort AceCount;
            public ushort Sbz2;
        }

        [StructLayout (LayoutKind.Sequential)]
        public struct ACL_SIZE_INFORMATION
        {
            public uint AceCount;
            public uint AclBytesInUse;
            public uint AclBytesFree;
        }
        public enum ACL_INFORMATION_CLASS
        {
            AclRevisionInformation = 1,
            AclSizeInformation     = 2
        }

        [StructLayout (LayoutKind.Sequential)]
        public struct SECURITY_DESCRIPTOR
        {
            public byte Revision;
            public byte Sbz1;
            private System.UInt16 Control;
            private System.IntPtr Owner;
            private System.IntPtr Group;
            private System.IntPtr Sacl;
            private System.IntPtr Dacl;
        }

        const System.Int32 SECURITY_DESCRIPTOR_REVISION = 1;

        const uint MAXDWORD = 0xffffffff;	//0xffffffff;

        /// <summary>
        /// Header, access mask, then the SID, whose first 4 bytes overlap SidStart; the SID starts
        /// 8 bytes into the ACE.
        /// </summary>
        [StructLayout (LayoutKind.Sequential)]
        public struct ACCESS_ALLOWED_ACE
        {
            public ACE_HEADER Header;
            public uint Mask;
            public uint SidStart;
        }

        const int ACL_REVISION2 = 2;
        const int ACL_REVISION = 2;
        /// <summary>
        /// Marks ACEs inherited from a parent; copying stops at the first one so explicit ACEs stay
        /// ahead of inherited ones.
        /// </summary>
        const byte INHERITED_ACE = 0x10;

        /// <summary>
        /// OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE (3) lets the new ACE flow to child files and
        /// subfolders.
        /// </summary>
        const int OBJECT_INHERIT_ACE = 0x1;
        const int CONTAINER_INHERIT_ACE = 0x2;
 
        const UInt16 SE_DACL_AUTO_INHERIT_REQ = 0x0100;      //01 
        const UInt16 SE_SACL_AUTO_INHERIT_REQ = 0x0200;      //02 
        const UInt16 SE_DACL_AUTO_INHERITED = 0x0400;        //04 
        const UInt16 SE_SACL_AUTO_INHERITED = 0x0800;        //08 
        const UInt16 SE_DACL_PROTECTED = 0x1000;     //10 
        const UInt16 SE_SACL_PROTECTED = 0x2000;     //20 

        /// <summary>
        /// Restricts both the read and the write to the DACL, so owner, group and SACL are left as
        /// they were.
        /// </summary>
        const System.Int32 DACL_SECURITY_INFORMATION = 0x00000004;


		/// <summary>
		/// Returns true only when the file's DACL was rewritten with an ACE allowing dwAccessMask,
		/// passed to Windows unchanged, for lpszAccountName.
		/// </summary>
		public static bool AddAccessRights(string lpszFileName, string lpszAccountName, uint dwAccessMask)
		{
			bool bRetval = false;

			// The buffers start at zero so the finally block frees only those actually allocated.
			IntPtr psidUser = IntPtr.Zero;
			IntPtr pFileSD = IntPtr.Zero;
			IntPtr pNewAcl = IntPtr.Zero;

			try
			{
				//
				//通过(账号名，以账号名为查询关键字)账户名称对象查出有关信息  
				//

				//掌管访问权限的账户的关系对象  
				bool success = false;
				//存放关系对象的size，对于0为NULL  
				int cbsid = 0;
				//存the domain name查询后的名称  
				StringBuilder domainName = new StringBuilder ();
				//domain名称的size  
				int cbdomainLength = 0;
				int Use = 0;

				// This call fails by design and only reports sizes, so its result is not checked.
				success = LookupAccountName (String.Empty, lpszAccountName, psidUser,
					ref cbsid, domainName, ref cbdomainLength, ref Use);
				// Reallocate memory.  
				psidUser = Marshal.AllocHGlobal (cbsid);
				if (psidUser == IntPtr.Zero)
					throw (new Exception ("UserID: not enough memory"));

				domainName = new StringBuilder (cbdomainLength);
				if (domainName == null)
					throw (new Exception ("domainName: not enough memory"));

				//
				// Second call to LookupAccountName to get the account SID.  
				//
				success = LookupAccountName (String.Empty, lpszAccountName, psidUser,
					ref cbsid, domainName, ref cbdomainLength, ref Use);
				if (!success)
				{
					uint iError = GetLastError ();
					throw (new Exception ("LookupAccountName fail. ErrorNo = " + iError.ToString ()));
				}

				//
				// 获得文件系统中安全信息指定部分  
				// system's PATH (only the DACL_SECURITY_INFORMATION flag for this example)  
				//  

				//存储描述符结构的指针变量  
                uint dwSDLength = 0;
				//文件系统安全信息中指定的部分，这里指DACL  
				int RequestedInformation = DACL_SECURITY_INFORMATION;

				// Size query with a null buffer and length 0; the failure is expected and only
				// dwSDLength matters.
				success = GetFileSecurity (lpszFileName, RequestedInformation, pFileSD, 0, ref dwSDLength);
				// Reallocate memory  
				pFileSD = Marshal.AllocHGlobal ((int) dwSDLength);
				if (pFileSD == IntPtr.Zero)
					throw (new Exception ("pFileSD: not enough memory"));

				success = GetFileSecurity (lpszFileName, RequestedInformation, pFileSD,
					(int) dwSDLength, ref dwSDLength);
				if (!success)
				{
					uint iError = GetLastError ();
					throw (new Exception ("GetFileSecurity() fail. ErrorNo = " + iError.ToString ()));
				}

				//
				//  Initialize SD  
				//

				SECURITY_DESCRIPTOR sd = new SECURITY_DESCRIPTOR ();
				// sd is a new empty descriptor; the file's own descriptor in pFileSD is only read.
				if (!InitializeSecurityDescriptor (ref sd, SECURITY_DESCRIPTOR_REVISION))
				{
					uint iError = GetLastError ();
					throw (new Exception ("InitializeSecurityDescriptor fail. ErrorNo = " + iError.ToString ()));
				}

				//
				// Get DACL from the SD  
				//

				IntPtr pOldDacl = IntPtr.Zero; ;
				bool bDaclPresent = false;
				bool bDaclDefaulted = false;

                ACL_SIZE_INFORMATION aclSizeInfo;

				if (!GetSecurityDescriptorDacl (pFileSD, ref bDaclPresent, ref pOldDacl,
					ref bDaclDefaulted))
				{
					uint iError = GetLastError ();
					throw (new Exception ("GetSecurityDescriptorDacl fail. ErrorNo = " + iError.ToString ()));
				}

				// Defaults for a file with no DACL: no ACEs and only the ACL header in use, so the
				// size computation below still works.
				aclSizeInfo.AceCount = 0;
				aclSizeInfo.AclBytesFree = 0;
                aclSizeInfo.AclBytesInUse = (uint)Marshal.SizeOf(typeof(ACL));
 
				// Call only if NULL DACL.  
				if (pOldDacl == IntPtr.Zero)
					bDaclPresent = false;

				// A null DACL pointer was already turned into "not present", so this runs only on
				// a real list and replaces the defaults with its ACE count and bytes in use.
				if (bDaclPresent && !GetAclInformation (pOldDacl,
					ref aclSizeInfo,
					(uint) Marshal.SizeOf (typeof (ACL_SIZE_INFORMATION)),
                    ACL_INFORMATION_CLASS.AclSizeInformation))
				{
					uint iError = GetLastError ();
					throw (new Exception ("GetAclInformation fail. ErrorNo = " + iError.ToString ()));
				}

				// Compute size needed for the new ACL.  
				//计算需要的新的ACE容量  
				uint dwNewAclSize = 0;

				// The ACE struct's last field is the SID's first DWORD, so one uint is subtracted
				// to avoid counting it twice; no old DACL and a 28-byte SID gives 8 + 12 + 28 - 4
				// = 44 bytes.
				dwNewAclSize = aclSizeInfo.AclBytesInUse
					+ (uint) Marshal.SizeOf (typeof (ACCESS_ALLOWED_ACE))
					+ GetLengthSid (psidUser) - (uint)Marshal.SizeOf (typeof (uint));

				// Allocate memory for new ACL.  
				//为新的ACL分配新的存储区  
				pNewAcl = Marshal.AllocHGlobal ((int) dwNewAclSize);
				if (pNewAcl == IntPtr.Zero)
				{
					throw (new Exception ("pNewACL == IntPtr.Zero"));
				}

				//
				// Initialize the new DACL.  
				// 初始化一个新的DACL(自主访问控制列表)  
				//

				if (!InitializeAcl (pNewAcl, dwNewAclSize, ACL_REVISION2))
				{
					uint iError = GetLastError ();
					throw (new Exception ("InitializeAcl() fail. ErrorNo = " + iError.ToString ()));
				}

				//
				// If DACL is present, copy it to a new DACL.  
				// 复制老的ACE到新的，如果ACL存在  
				//

				// NOTE:  
				//First, copy all of the access control entries (ACEs) from the 
				//current DACL to the new DACL. You must copy the inherited ACEs 
				//(marked with the INHERITED_ACE flag) from the previous DACL to 
				//the new DACL before you copy any non-inherited ACEs. Inherited 
				//ACEs are ACEs that were set by a parent object; object inheritence
				//was introduced in the Windows 2000.
				int iACENum = 0;
				IntPtr pACE = IntPtr.Zero;
				// Shared by both loops: the first leaves it on the first inherited ACE (or at
				// AceCount), and the second resumes there.
				uint Index = 0; // Index of current ACE being processed

				if (bDaclPresent && aclSizeInfo.AceCount > 0)
				{
					for (Index = 0; Index < aclSizeInfo.AceCount; Index++)
					{
						if (!GetAce (pOldDacl, Index, ref pACE))
						{
							uint iError = GetLastError ();
							throw (new Exception ("GetAce() fail. ErrorNo = " + iError.ToString ()));
						}

						ACCESS_ALLOWED_ACE oldACE = (ACCESS_ALLOWED_ACE) Marshal.PtrToStructure (pACE, typeof (ACCESS_ALLOWED_ACE));
						// Breaking leaves Index on this inherited ACE, so the second loop copies
						// it after the new ACE.
						if ((oldACE.Header.AceFlags & INHERITED_ACE) != 0)
							break;

						IntPtr ptrNewSID = new IntPtr (pACE.ToInt64 () + Marshal.SizeOf (typeof (ACE_HEADER)) + Marshal.SizeOf (typeof (uint)));
						// Explicit ACEs for the same SID are dropped, so the new ACE takes their
						// place instead of sitting beside them.
						if (!EqualSid (psidUser, ptrNewSID))
						{
							//Is it the same account, don't copy the old ACE.  
							if (!AddAce (pNewAcl, ACL_REVISION2, MAXDWORD, pACE, oldACE.Header.AceSize))
							{
								uint iError = GetLastError ();
								throw (new Exception ("AddAce() fail. ErrorNo = " + iError.ToString ()));
							}
							iACENum++;
						}
					}//End of For  
				}//If bDaclPresent  

				//  
				// Add the access-allowed ACE to the new DACL.  
				//  
				if (!AddAccessAllowedAceEx (pNewAcl,
					ACL_REVISION2,
					OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE,
					dwAccessMask, psidUser))
				{
					uint iError = GetLastError ();
					throw (new Exception ("AddAccessAllowedAceEx() fail. ErrorNo = " + iError.ToString ()));
				}
				iACENum++;

				//Add the rest  
				if (bDaclPresent && aclSizeInfo.AceCount > 0)
				{
					// No SID check here: every ACE from the first inherited one to the end is
					// copied in its original order.
					for (; Index < aclSizeInfo.AceCount; Index++)
					{//Continue with next ACE (Index is set)  
						if (!GetAce (pOldDacl, Index, ref pACE))
						{
							uint iError = GetLastError ();
							throw (new Exception ("GetAce() fail. ErrorNo = " + iError.ToString ()));
						}

						ACCESS_ALLOWED_ACE oldACE = (ACCESS_ALLOWED_ACE) Marshal.PtrToStructure (pACE, typeof (ACCESS_ALLOWED_ACE));
						if (!AddAce (pNewAcl, ACL_REVISION2, MAXDWORD, pACE, oldACE.Header.AceSize))
						{
							uint iError = GetLastError ();
							throw (new Exception ("AddAce() fail. ErrorNo = " + iError.ToString ()));
						}
						iACENum++;
					}
				}//If pOldSD  

				//
				// Set new DACL to the Security Descriptor.  
				//

				if (!SetSecurityDescriptorDacl (ref sd, true, pNewAcl, false))
				{
					uint iError = GetLastError ();
					throw (new Exception ("SetSecurityDescriptorDacl() fail. ErrorNo = " + iError.ToString ()));
				}

				//
				// Set Protected Flag.  
				//  

				//  
				// Get control from old SD  
				// 获取老的访问控制  
				//  
				UInt16 bitsOfinterest = 0;
                // sdControl first receives the old control bits, then is reused as the value to
                // set.
                UInt16 sdControl = 0;

				uint SDrevision = 0;
				if (!GetSecurityDescriptorControl (pFileSD, ref sdControl, ref SDrevision))
				{
					uint iError = GetLastError ();
					throw (new Exception ("GetSecurityDescriptorControl() fail. ErrorNo = " + iError.ToString ()));
				}

				//Check if auto-inherited or protected is set in the old SD  
				if ((sdControl & SE_DACL_AUTO_INHERITED) != 0)
				{
                    // Any old control with 0x0400 set gives mask and value 0x0500, marking the new
                    // DACL auto-inherited and requesting auto-inheritance.
                    bitsOfinterest = (UInt16)(SE_DACL_AUTO_INHERIT_REQ | SE_DACL_AUTO_INHERITED);
					sdControl = bitsOfinterest;
				}
				else if ((sdControl & SE_DACL_PROTECTED) != 0)
				{
					// Reached only without auto-inherit; a protected old DACL keeps blocking
					// inheritance from the parent.
					bitsOfinterest = SE_DACL_PROTECTED;
					sdControl = bitsOfinterest;
				}
                // With neither bit found, bitsOfinterest stays 0 and the control call is skipped.
                if (bitsOfinterest != 0 && !SetSecurityDescriptorControl(ref sd, bitsOfinterest, sdControl))
				{
					uint iError = GetLastError ();
					throw (new Exception ("SetSecurityDescriptorControl() fail. ErrorNo = " + iError.ToString ()));
				}

				//  
				// Set SD to the object.  
				//  
				success = SetFileSecurity (
					lpszFileName,
					DACL_SECURITY_INFORMATION,
					ref sd);

				if (!success)
				{
					uint iError = GetLastError ();
					throw (new Exception ("SetFileSecurity() fail. ErrorNo = " + iError.ToString ()));
				}
				bRetval = true;
			}
			catch (Exception)
			{
			}
			finally
			{
				// Freed only here, after SetFileSecurity, because sd and pOldDacl point into these
				// buffers until the write is done.
				if (psidUser != IntPtr.Zero)
					Marshal.FreeHGlobal (psidUser);

				if (pFileSD != IntPtr.Zero)
					Marshal.FreeHGlobal (pFileSD);

				if (pNewAcl != IntPtr.Zero)
					Marshal.FreeHGlobal (pNewAcl);

			}
			return bRetval;
		}//EndFunctionAddAccessRights  
	}
}
