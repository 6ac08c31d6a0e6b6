/*
 * Static helpers that work on native objects through raw pointers at fixed byte offsets, with
 * 4-byte pointer slots. COM VARIANT setters clear the old contents, set the type tag in the first
 * 16 bits and write the payload at offset 8. Other helpers zero, read or detach pointer slots,
 * close registry keys, and keep a managed parser reachable from native memory through a GCHandle
 * stored as an int. Text buffers keep short text inline at offset 4 and longer text on the heap;
 * tree nodes and iterators are reached the same way. The static window pointer `cez` and parent
 * handle `cev` are shared state: `dif` must store the parent before `dig` can do anything.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;


#pragma warning disable 

internal partial class Module
{
	/// <summary>
	/// COM VARIANT type tags (VT_I4, VT_R8, VT_DATE, VT_BSTR, VT_ERROR, VT_BOOL), compared with and
	/// written to the first 16 bits of a variant.
	/// </summary>
	private const ushort VtI4 = 3;
	private const ushort VtR8 = 5;
	private const ushort VtDate = 7;
	private const ushort VtBstr = 8;
	private const ushort VtError = 10;
	private const ushort VtBool = 11;

	/// <summary>
	/// HRESULT failure codes; cast unchecked so they are negative as int, matching the `hr &lt; 0`
	/// failure checks used below.
	/// </summary>
	private const int ENotImpl = unchecked((int)0x80004001);
	private const int ENoInterface = unchecked((int)0x80004002);
	private const int EPointer = unchecked((int)0x80004003);
	private const int EOutOfMemory = unchecked((int)0x8007000E);

	public static unsafe uint cvb(std.bl* h, sbyte* _Ptr, uint _Off)
	{
		// Measures the zero-terminated text so the four-argument overload receives an explicit
		// length.
		uint length = strlen(_Ptr);
		return cvb(h, _Ptr, _Off, length);
	}

	public static unsafe ey* dcg(ey* h, EvreDex.IAComParser parser)
	{
		// A normal (not pinned) handle keeps the parser reachable while only native memory refers
		// to it; the same handle must later be released once through `dch`.
		GCHandle handle = GCHandle.Alloc(parser);
		*(int*)h = GCHandle.ToIntPtr(handle).ToInt32();
		return h;
	}

	public static unsafe void dch(ey* h)
	{
		// Rebuilds the handle from the stored int and frees it, then zeroes the slot. Calling this
		// twice on the same slot would try to rebuild a handle from zero.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)h));
		handle.Free();
		*(int*)h = 0;
	}

	public static unsafe IHTMLDocument2* dcl(ATL.fd* h)
	{
		return *(IHTMLDocument2**)h;
	}

	/// <summary>
	/// The constructors that follow each set the first pointer-sized slot to null, leaving an empty
	/// holder before any pointer is assigned.
	/// </summary>
	public static unsafe ATL.fb* dcm(ATL.fb* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.fd* dcn(ATL.fd* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.fe* dco(ATL.fe* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.ff* dcp(ATL.ff* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe _variant_t* cui(_variant_t* h, tagVARIANT* varSrc)
	{
		// Initialising first gives VariantCopy an empty destination to clear, so whatever bytes
		// were in `h` are never treated as an existing value to free.
		VariantInit((tagVARIANT*)h);
		int hr = VariantCopy((tagVARIANT*)h, varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return h;
	}

	public static unsafe _variant_t* dcs(_variant_t* h, ref tagVARIANT varSrc)
	{
		fixed (tagVARIANT* source = &varSrc)
		{
			// Unlike `cui`, there is no VariantInit here, so `h` must already hold a valid
			// variant; VariantCopy clears it before copying. A negative HRESULT is raised through
			// `_com_issue_error`.
			int hr = VariantCopy((tagVARIANT*)h, source);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
		}
		return h;
	}

	public static unsafe _variant_t* dcs(_variant_t* h, [MarshalAs(UnmanagedType.U1)] bool boolSrc)
	{
		// The old value is cleared only when the tag differs; an existing VT_BOOL is just
		// overwritten in place.
		if (*(ushort*)h != VtBool)
		{
			int hr = VariantClear((tagVARIANT*)h);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
			*(ushort*)h = VtBool;
		}
		*(short*)((byte*)h + 8) = boolSrc ? (short)-1 : (short)0;
		return h;
	}

	public static unsafe ATL.fg* dcv(ATL.ff* h)
	{
		return *(ATL.fg**)h;
	}

	public static unsafe IWebBrowser2* dcw(ATL.ff* h)
	{
		return *(IWebBrowser2**)h;
	}

	public static unsafe _variant_t* dcs(_variant_t* h, sbyte* pSrc)
	{
		// Any previous payload, such as an older BSTR, is freed before the new tag and string
		// pointer are written. The string comes from `eeg`.
		int hr = VariantClear((tagVARIANT*)h);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		*(ushort*)h = VtBstr;
		*(ushort**)((byte*)h + 8) = eeg(pSrc);
		return h;
	}

	public static unsafe _variant_t* dcs(_variant_t* h, double dblSrc)
	{
		ushort type = *(ushort*)h;
		// A VT_DATE tag is kept, so the value stays a date. Example: if `h` holds VT_DATE and
		// `dblSrc` is 45000.5, only the eight bytes at offset 8 change. If `h` holds VT_BSTR, the
		// string is freed and the tag becomes VT_R8.
		if (type != VtR8 && type != VtDate)
		{
			int hr = VariantClear((tagVARIANT*)h);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
			*(ushort*)h = VtR8;
		}
		*(double*)((byte*)h + 8) = dblSrc;
		return h;
	}

	public static unsafe int dcy(disp_event* h, int id, _GUID* riid, uint lcid, ushort flags, tagDISPPARAMS* parameters, tagVARIANT* result, tagEXCEPINFO* exceptionInfo, uint* argumentError)
	{
		// Ignores every argument and always returns the no-interface code.
		return ENoInterface;
	}

	public static unsafe ATL.fh* ddq(ATL.fh* h, HWND__* hWnd)
	{
		*(HWND__**)h = hWnd;
		// Stores the window handle first, then calls ATL's AtlAxWinInit, which registers the
		// ActiveX host window classes.
		AtlAxWinInit();
		return h;
	}

	public static unsafe ATL.bn* cpy(ATL.bn* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe IDispatch* ddt(ATL.bn* h, ATL.bn* lp)
	{
		// AtlComPtrAssign adds a reference to the new interface before releasing the old one, so
		// assigning a slot to itself does not free the object.
		return (IDispatch*)AtlComPtrAssign((IUnknown**)h, *(IUnknown**)lp);
	}

	public static unsafe uint ddv(ATL.fj* h)
	{
		// The 32-bit counter sits at offset 4. It is incremented and the new value returned; for
		// example, 1 becomes 2 and 2 is returned.
		int* referenceCount = (int*)((byte*)h + 4);
		*referenceCount += 1;
		return (uint)*referenceCount;
	}

	public static unsafe IUnknown* dea(fk* h)
	{
		return (IUnknown*)h;
	}

	public static unsafe int deb(fk* h, uint* count)
	{
		// The methods `deb`, `dec` and `ded` ignore their arguments and return E_NOTIMPL.
		return ENotImpl;
	}

	public static unsafe int dec(fk* h, uint index, uint lcid, ITypeInfo** typeInfo)
	{
		return ENotImpl;
	}

	public static unsafe int ded(fk* h, _GUID* riid, ushort** names, uint nameCount, uint lcid, int* ids)
	{
		return ENotImpl;
	}

	public static unsafe IUnknown* dei(ATL.j* h)
	{
		// Detaches the interface: the slot is set to null, so the caller now owns the reference
		// and the holder will not release it.
		IUnknown* pointer = *(IUnknown**)h;
		*(IUnknown**)h = null;
		return pointer;
	}

	public static unsafe IUnknown* dek(fk* h)
	{
		return (IUnknown*)h;
	}

	public static unsafe ATL.fi* del(ATL.fi* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe IAxWinHostWindow** den(ATL.fl* h)
	{
		return (IAxWinHostWindow**)h;
	}

	public static unsafe ATL.fm* deo(ATL.fl* h)
	{
		return *(ATL.fm**)h;
	}

	public static unsafe ATL.fl* deq(ATL.fl* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe _DVideoEvents* dex(_DVideoEvents* h)
	{
		return h;
	}

	public static unsafe ATL.fr* dey(ATL.j* h)
	{
		return *(ATL.fr**)h;
	}

	public static unsafe IUnknown** dez(ATL.j* h)
	{
		return (IUnknown**)h;
	}

	public static unsafe ATL.CWindow* dfb(ATL.CWindow* h, HWND__* hWnd)
	{
		*(HWND__**)h = hWnd;
		return h;
	}

	public static unsafe ATL.CComVariant* dfd(ATL.CComVariant* h, int nSrc)
	{
		// The int setter clears only when the tag is not already VT_I4. Unlike the `_variant_t`
		// setters, it ignores VariantClear's result instead of raising it.
		if (*(ushort*)h != VtI4)
		{
			VariantClear((tagVARIANT*)h);
			*(ushort*)h = VtI4;
		}
		*(int*)((byte*)h + 8) = nSrc;
		return h;
	}

	public static unsafe int dfe(ATL.CComVariant* h)
	{
		return VariantClear((tagVARIANT*)h);
	}

	public static unsafe ATL.CComVariant* dfd(ATL.CComVariant* h, ushort* lpszSrc)
	{
		VariantClear((tagVARIANT*)h);
		*(ushort*)h = VtBstr;
		// If SysAllocString returns null for non-null input, the variant becomes VT_ERROR carrying
		// E_OUTOFMEMORY. A null source leaves VT_BSTR with a null string and is not treated as
		// failure.
		ushort* text = SysAllocString(lpszSrc);
		*(ushort**)((byte*)h + 8) = text;
		if (text == null && lpszSrc != null)
		{
			*(ushort*)h = VtError;
			*(int*)((byte*)h + 8) = EOutOfMemory;
		}
		return h;
	}

	public static unsafe void dff(ATL.CComVariant* h)
	{
		VariantClear((tagVARIANT*)h);
	}

	public static unsafe ATL.CComVariant* dfg(ATL.CComVariant* h)
	{
		VariantInit((tagVARIANT*)h);
		return h;
	}

	public static unsafe ATL.fs* dfi(ATL.bp* h)
	{
		return *(ATL.fs**)h;
	}

	public static unsafe ATL._U_RECT* dfj(ATL._U_RECT* h, tagRECT* rc)
	{
		*(tagRECT**)h = rc;
		return h;
	}

	public static unsafe ATL._U_MENUorID* dfk(ATL._U_MENUorID* h, uint nID)
	{
		*(uint*)h = nID;
		return h;
	}

	public static unsafe bool dfp(std.bl* h)
	{
		// The 32-bit word at offset 20 holds the text length, so a length of zero means empty.
		return *(uint*)((byte*)h + 20) == 0u;
	}

	public static unsafe std.bl* cuz(std.bl* h, std.bl* _Right)
	{
		// Both overloads delegate with offset 0 and the largest possible count.
		return cvd(h, _Right, 0u, uint.MaxValue);
	}

	public static unsafe std.bl* cvd(std.bl* h, std.bl* _Right)
	{
		return cvd(h, _Right, 0u, uint.MaxValue);
	}

	public static unsafe int dfu(ATL.CRegKey* h)
	{
		int result = 0;
		HKEY__* key = *(HKEY__**)h;
		// A null key returns 0 without any call. After closing, the handle is nulled, so a second
		// call also returns 0 and never closes the same key twice.
		if (key != null)
		{
			result = RegCloseKey(key);
			*(HKEY__**)h = null;
		}
		return result;
	}

	public static unsafe void dfv(ATL.CRegKey* h)
	{
		// Same close-and-null sequence as `dfu`, but the RegCloseKey result is dropped.
		HKEY__* key = *(HKEY__**)h;
		if (key != null)
		{
			RegCloseKey(key);
			*(HKEY__**)h = null;
		}
	}

	public static unsafe ATL.CRegKey* dfw(ATL.CRegKey* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe _variant_t* dcs(_variant_t* h, tagVARIANT* pSrc)
	{
		// A null source raises E_POINTER through `_com_issue_error` instead of reaching
		// VariantCopy.
		if (pSrc == null)
		{
			_com_issue_error(EPointer);
		}
		else
		{
			int hr = VariantCopy((tagVARIANT*)h, pSrc);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
		}
		return h;
	}

	public static unsafe PLAYINFO* dhf(PLAYINFO* h)
	{
		// The text object starts 20 bytes into the record. Resetting it to capacity 15, length 0
		// and a zero first byte gives an empty buffer held inline.
		byte* text = (byte*)h + 20;
		*(int*)(text + 24) = 15;
		*(int*)(text + 20) = 0;
		*(text + 4) = 0;
		return h;
	}

	public static unsafe void dhg(PLAYINFO* h)
	{
		byte* text = (byte*)h + 20;
		// A capacity of 16 or more means offset 4 holds a heap pointer, which is deleted before
		// the buffer is reset to the empty inline state.
		if (16u <= *(uint*)(text + 24))
		{
			delete(*(void**)(text + 4));
		}
		*(int*)(text + 24) = 15;
		*(int*)(text + 20) = 0;
		*(text + 4) = 0;
	}

	public static unsafe void* dhh(CEvreDexVideoWindow* h, uint flags)
	{
		// `ddb` always runs. Bit 0 of `flags` decides whether the memory is also deleted: with
		// flags 1 it is freed, with 0 only `ddb` runs. `h` is returned either way.
		ddb(h);
		if ((flags & 1u) != 0u)
		{
			delete((void*)h);
		}
		return (void*)h;
	}

	public static unsafe void dic()
	{
		// After deletion `cez` is set to null, so a repeated call does nothing.
		if (cez != null)
		{
			CEvreDexVideoWindow* window = cez;
			ddb(window);
			delete((void*)window);
			cez = null;
		}
	}

	public static unsafe void dif(HWND__* hwndParent)
	{
		cev = hwndParent;
	}

	public static unsafe int dig(keyword_parser* h, int nLeft, int nTop, int newWidth, int newHeight)
	{
		int result = 0;
		// Returns 0 unless both the window in `cez` and the parent stored by `dif` exist;
		// otherwise it returns the result of `ddc`.
		if (cez != null && cev != null)
		{
			result = ddc(cez, cev, nLeft, nTop, newWidth, newHeight);
		}
		return result;
	}

	public static unsafe sbyte* dih(std.bl* h, uint _Off)
	{
		// The capacity word at offset 24 selects the storage. For example, with capacity 15 and
		// `_Off` 3 the result is `h + 4 + 3`; with capacity 31 it is the heap pointer plus 3.
		byte* buffer = 16u <= *(uint*)((byte*)h + 24) ? *(byte**)((byte*)h + 4) : (byte*)h + 4;
		return (sbyte*)(buffer + _Off);
	}

	public static unsafe uint dii(std.bl* h, sbyte* _Ptr, uint _Off)
	{
		uint length = strlen(_Ptr);
		return dii(h, _Ptr, _Off, length);
	}

	public static unsafe std.hm.iterator* din(std.hm* h, std.hm.iterator* result)
	{
		*(int*)result = *(int*)((byte*)h + 4);
		return result;
	}

	public static unsafe std.hh.iterator* dis(std.hh* h, std.hh.iterator* result)
	{
		*(int*)result = *(int*)((byte*)h + 4);
		return result;
	}

	public static unsafe ATL.hb* dit(ATL.hb* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe IHTMLObjectElement* div(ATL.ih* h)
	{
		return *(IHTMLObjectElement**)h;
	}

	public static unsafe ATL.jm* diw(ATL.ih* h)
	{
		return *(ATL.jm**)h;
	}

	public static unsafe ey* dcg(ey* h, ey* other)
	{
		// Copying allocates a second handle to the same target, so the two slots are independent
		// and each needs its own `dch`.
		GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(int*)other));
		GCHandle copy = GCHandle.Alloc(source.Target);
		*(int*)h = GCHandle.ToIntPtr(copy).ToInt32();
		return h;
	}

	public static unsafe EvreDex.IAComParser diy(ey* h)
	{
		// `diy` and `diz` return the parser whose handle was stored by `dcg`; the cast fails if
		// the target is another type.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)h));
		return (EvreDex.IAComParser)handle.Target;
	}

	public static unsafe EvreDex.IAComParser diz(ey* h)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)h));
		return (EvreDex.IAComParser)handle.Target;
	}

	public static unsafe std.he.iterator* dje(std.he.iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.ij* djf(std.he.iterator* h)
	{
		// The element stored in a node begins 12 bytes in, after three 4-byte link pointers. The
		// other node accessors use the same offset 12.
		return (std.ij*)(*(byte**)h + 12);
	}

	public static unsafe std.ig* djg(std.hh.iterator* h)
	{
		return (std.ig*)(*(byte**)h + 12);
	}

	public static unsafe bool dji(std.hh.const_iterator* h, std.hh.const_iterator* _Right)
	{
		// Iterators compare by node pointer only. This one and `djs` return true when the pointers
		// differ; `dlj`, `dlo` and `dlv` return true when they match.
		return *(int*)h != *(int*)_Right;
	}

	public static unsafe IITX* djl(ATL.ik* h)
	{
		return *(IITX**)h;
	}

	public static unsafe ATL.jn* djm(ATL.ik* h)
	{
		return *(ATL.jn**)h;
	}

	public static unsafe ATL.jo* djp(ATL.il* h)
	{
		return *(ATL.jo**)h;
	}

	public static unsafe std.ib* djq(std.hm.iterator* h)
	{
		return (std.ib*)(*(byte**)h + 12);
	}

	public static unsafe bool djs(std.hm.const_iterator* h, std.hm.const_iterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	public static unsafe ATL.hn* djt(ATL.hn* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe IErrorITI* djv(ATL.im* h)
	{
		return *(IErrorITI**)h;
	}

	public static unsafe ATL.jp* djw(ATL.im* h)
	{
		return *(ATL.jp**)h;
	}

	public static unsafe ATL.hp* djx(ATL.hp* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe IHTMLElementCollection** djz(ATL.io* h)
	{
		return (IHTMLElementCollection**)h;
	}

	public static unsafe ATL.jq* dka(ATL.io* h)
	{
		return *(ATL.jq**)h;
	}

	public static unsafe IHTMLElement* dkd(ATL.ip* h)
	{
		return *(IHTMLElement**)h;
	}

	public static unsafe ATL.jr* dke(ATL.ip* h)
	{
		return *(ATL.jr**)h;
	}

	public static unsafe void dkh(std.ib* h)
	{
		uint* capacity = (uint*)((byte*)h + 24);
		// Same rule as `dhg`: a heap buffer is freed only when capacity is at least 16, then the
		// text is reset to empty inline storage.
		if (16u <= *capacity)
		{
			delete(*(void**)((byte*)h + 4));
		}
		*capacity = 15;
		*(int*)((byte*)h + 20) = 0;
		*((byte*)h + 4) = 0;
	}

	public static unsafe void dki(std.ij* h)
	{
		uint* capacity = (uint*)((byte*)h + 24);
		if (16u <= *capacity)
		{
			delete(*(void**)((byte*)h + 4));
		}
		*capacity = 15;
		*(int*)((byte*)h + 20) = 0;
		*((byte*)h + 4) = 0;
	}

	public static unsafe std.bl* dkj(std.iq._Node* _Pnode)
	{
		return (std.bl*)((byte*)_Pnode + 12);
	}

	public static unsafe std.hm.iterator* dkm(std.hm* h, std.hm.iterator* result, std.bl* _Keyval)
	{
		*(std.iq._Node**)result = dmk(h, _Keyval);
		return result;
	}

	public static unsafe std.iq._Node** dkn(std.hm* h)
	{
		return *(std.iq._Node***)((byte*)h + 4);
	}

	public static unsafe std.ia* dkp(std.ia* h)
	{
		return h;
	}

	public static unsafe bool dkq(std.du* h, std.bl* _Left, std.bl* _Right)
	{
		uint rightSize = *(uint*)((byte*)_Right + 20);
		// Takes the right text from the heap or inline storage, chosen by capacity. It passes the
		// whole left length and the right text and size to `drz`; a result below zero makes this
		// return true.
		sbyte* rightText = 16u <= *(uint*)((byte*)_Right + 24) ? *(sbyte**)((byte*)_Right + 4) : (sbyte*)((byte*)_Right + 4);
		return drz(_Left, 0u, *(uint*)((byte*)_Left + 20), rightText, rightSize) < 0;
	}

	public static unsafe sbyte** dkr(std.it._Node* _Pnode)
	{
		return (sbyte**)((byte*)_Pnode + 12);
	}

	public static unsafe std.hh.iterator* dku(std.hh* h, std.hh.iterator* result, sbyte** _Keyval)
	{
		*(std.it._Node**)result = dmz(h, _Keyval);
		return result;
	}

	public static unsafe std.it._Node** dkv(std.hh* h)
	{
		return *(std.it._Node***)((byte*)h + 4);
	}

	public static unsafe std.ic* dkx(std.ic* h)
	{
		return h;
	}

	public static unsafe bool dky(std.ie* h, sbyte** _Left, sbyte** _Right)
	{
		// Compares only the first 32-bit word of each pointed value, as unsigned numbers.
		return *(uint*)_Left < *(uint*)_Right;
	}

	public static unsafe ATL.ih* dkz(ATL.ih* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.bl* dla(std.iv._Node* _Pnode)
	{
		return (std.bl*)((byte*)_Pnode + 12);
	}

	public static unsafe std.he.iterator* dlc(std.he* h, std.he.iterator* result)
	{
		*(int*)result = *(int*)((byte*)h + 4);
		return result;
	}

	public static unsafe std.he.iterator* dle(std.he* h, std.he.iterator* result, std.bl* _Keyval)
	{
		*(std.iv._Node**)result = dnp(h, _Keyval);
		return result;
	}

	public static unsafe std.ii* dlg(std.ii* h)
	{
		return h;
	}

	public static unsafe std.he.const_iterator* dlh(std.he.const_iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.ij* dli(std.he.const_iterator* h)
	{
		return (std.ij*)(*(byte**)h + 12);
	}

	public static unsafe bool dlj(std.he.const_iterator* h, std.he.const_iterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	public static unsafe std.iv._Node* dlk(std.he.const_iterator* h)
	{
		return *(std.iv._Node**)h;
	}

	public static unsafe std.hh.iterator* dlm(std.hh.iterator* h, std.it._Node* _Pnode)
	{
		*(std.it._Node**)h = _Pnode;
		return h;
	}

	public static unsafe std.hh.iterator* djh(std.hh.iterator* h)
	{
		// Moves the iterator with `dpl` and returns the same pointer, so calls can be chained.
		// `djr`, `dnv`, `dnw`, `dnx`, `doc`, `dnz` and `doe` follow this pattern with their own
		// helpers.
		dpl((std.hh.const_iterator*)h);
		return h;
	}

	public static unsafe std.ig* dln(std.hh.const_iterator* h)
	{
		return (std.ig*)(*(byte**)h + 12);
	}

	public static unsafe bool dlo(std.hh.const_iterator* h, std.hh.const_iterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	public static unsafe std.it._Node* dlp(std.hh.const_iterator* h)
	{
		return *(std.it._Node**)h;
	}

	public static unsafe std.ig* dlq(std.ig* h, sbyte** _Val1, sbyte** _Val2)
	{
		*(sbyte**)h = *_Val1;
		*(sbyte**)((byte*)h + 4) = *_Val2;
		return h;
	}

	public static unsafe ATL.hk* dlr(ATL.hk* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.hl* dls(ATL.hl* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.hm.iterator* dlt(std.hm.iterator* h, std.iq._Node* _Pnode)
	{
		*(std.iq._Node**)h = _Pnode;
		return h;
	}

	public static unsafe std.hm.iterator* djr(std.hm.iterator* h)
	{
		dpn((std.hm.const_iterator*)h);
		return h;
	}

	public static unsafe std.ib* dlu(std.hm.const_iterator* h)
	{
		return (std.ib*)(*(byte**)h + 12);
	}

	public static unsafe bool dlv(std.hm.const_iterator* h, std.hm.const_iterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	public static unsafe std.iq._Node* dlw(std.hm.const_iterator* h)
	{
		return *(std.iq._Node**)h;
	}

	public static unsafe ATL.ho* dly(ATL.ho* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.hs* dlz(ATL.hs* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.ht* dma(ATL.ht* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe sbyte* dmb(std.iq._Node* _Pnode)
	{
		// Returns the address of a single byte inside the node, 45 bytes in; `dmq` reads the byte
		// at offset 21 in the same way.
		return (sbyte*)((byte*)_Pnode + 45);
	}

	public static unsafe std.iq._Node** dmc(std.iq._Node* _Pnode)
	{
		// The three link slots of a node sit at offsets 0, 4 and 8.
		return (std.iq._Node**)_Pnode;
	}

	public static unsafe std.iq._Node** dmd(std.iq._Node* _Pnode)
	{
		return (std.iq._Node**)((byte*)_Pnode + 4);
	}

	public static unsafe std.iq._Node** dme(std.iq._Node* _Pnode)
	{
		return (std.iq._Node**)((byte*)_Pnode + 8);
	}

	public static unsafe std.ib* dmf(std.iq._Node* _Pnode)
	{
		return (std.ib*)((byte*)_Pnode + 12);
	}

	public static unsafe uint dmg(std.hm* h)
	{
		// The 32-bit element count is stored at offset 8 of the container.
		return *(uint*)((byte*)h + 8);
	}

	public static unsafe std.iq._Node** dml(std.hm* h)
	{
		// Reads the head node from offset 4 and returns the address of its link slot at offset 8.
		return (std.iq._Node**)(*(byte**)((byte*)h + 4) + 8);
	}

	public static unsafe std.ix* dmm(std.ix* h, std.du* _Parg, std.ia* _Al)
	{
		return h;
	}

	public static unsafe std.bl* dmn(std.ib* _Val)
	{
		return (std.bl*)_Val;
	}

	public static unsafe std.ia* dkp(std.ia* h, std.ia* other)
	{
		return h;
	}

	public static unsafe void dmo(std.iy* h, std.iq._Node* _Ptr, uint count)
	{
		// The node is deleted directly; `count` is not used.
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Empty: nothing is done with the slot. `dne` and `dnu` are the same.
	/// </summary>
	public static unsafe void dmp(std.iz* h, std.iq._Node** _Ptr)
	{
	}

	public static unsafe sbyte* dmq(std.it._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	public static unsafe std.it._Node** dmr(std.it._Node* _Pnode)
	{
		return (std.it._Node**)_Pnode;
	}

	public static unsafe std.it._Node** dms(std.it._Node* _Pnode)
	{
		return (std.it._Node**)((byte*)_Pnode + 4);
	}

	public static unsafe std.it._Node** dmt(std.it._Node* _Pnode)
	{
		return (std.it._Node**)((byte*)_Pnode + 8);
	}

	public static unsafe std.ig* dmu(std.it._Node* _Pnode)
	{
		return (std.ig*)((byte*)_Pnode + 12);
	}

	public static unsafe uint dmv(std.hh* h)
	{
		return *(uint*)((byte*)h + 8);
	}

	public static unsafe std.it._Node** dna(std.hh* h)
	{
		return (std.it._Node**)(*(byte**)((byte*)h + 4) + 8);
	}

	public static unsafe std.ja* dnb(std.ja* h, std.ie* _Parg, std.ic* _Al)
	{
		return h;
	}

	public static unsafe sbyte** dnc(std.ig* _Val)
	{
		return (sbyte**)_Val;
	}

	public static unsafe std.ic* dkx(std.ic* h, std.ic* other)
	{
		return h;
	}

	public static unsafe void dnd(std.jb* h, std.it._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	public static unsafe void dne(std.jc* h, std.it._Node** _Ptr)
	{
	}

	public static unsafe sbyte* dnf(std.iv._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	public static unsafe std.iv._Node** dng(std.iv._Node* _Pnode)
	{
		return (std.iv._Node**)_Pnode;
	}

	public static unsafe std.iv._Node** dnh(std.iv._Node* _Pnode)
	{
		return (std.iv._Node**)((byte*)_Pnode + 4);
	}

	public static unsafe std.iv._Node** dni(std.iv._Node* _Pnode)
	{
		return (std.iv._Node**)((byte*)_Pnode + 8);
	}

	public static unsafe std.ij* dnj(std.iv._Node* _Pnode)
	{
		return (std.ij*)((byte*)_Pnode + 12);
	}

	public static unsafe uint dnl(std.he* h)
	{
		return *(uint*)((byte*)h + 8);
	}

	public static unsafe std.iv._Node** dnq(std.he* h)
	{
		return (std.iv._Node**)(*(byte**)((byte*)h + 4) + 8);
	}

	public static unsafe std.jd* dnr(std.jd* h, std.du* _Parg, std.ii* _Al)
	{
		return h;
	}

	public static unsafe std.bl* dns(std.ij* _Val)
	{
		return (std.bl*)_Val;
	}

	public static unsafe std.ii* dlg(std.ii* h, std.ii* other)
	{
		return h;
	}

	public static unsafe void dnt(std.je* h, std.iv._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	public static unsafe void dnu(std.jf* h, std.iv._Node** _Ptr)
	{
	}

	public static unsafe std.he.iterator* dje(std.he.iterator* h, std.iv._Node* _Pnode)
	{
		*(std.iv._Node**)h = _Pnode;
		return h;
	}

	public static unsafe std.he.iterator* dnv(std.he.iterator* h)
	{
		dqq((std.he.const_iterator*)h);
		return h;
	}

	public static unsafe std.he.iterator* dnw(std.he.iterator* h)
	{
		dqp((std.he.const_iterator*)h);
		return h;
	}

	public static unsafe std.hh.iterator* dlm(std.hh.iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.hh.iterator* dnx(std.hh.iterator* h)
	{
		dqr((std.hh.const_iterator*)h);
		return h;
	}

	public static unsafe std.hh.const_iterator* dny(std.hh.const_iterator* h, std.it._Node* _Pnode)
	{
		*(std.it._Node**)h = _Pnode;
		return h;
	}

	public static unsafe std.hh.const_iterator* dnz(std.hh.const_iterator* h)
	{
		// Advances the const iterator in place with `dpl`, the same helper `djh` uses.
		dpl(h);
		return h;
	}

	public static unsafe ATL.ik* doa(ATL.ik* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe ATL.il* dob(ATL.il* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.hm.iterator* dlt(std.hm.iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	public static unsafe std.hm.iterator* doc(std.hm.iterator* h)
	{
		dqs((std.hm.const_iterator*)h);
		return h;
	}

	public static unsafe std.hm.const_iterator* dod(std.hm.const_iterator* h, std.iq._Node* _Pnode)
	{
		*(std.iq._Node**)h = _Pnode;
		return h;
	}

	public static unsafe std.hm.const_iterator* doe(std.hm.const_iterator* h)
	{
		dpn(h);
		return h;
	}
}
