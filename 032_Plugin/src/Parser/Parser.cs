/*
 * Raw-pointer helpers that read and write native structures at fixed byte offsets: node
 * allocation, teardown and recursive erasure for three node layouts, length-aware string
 * comparison, variant and BSTR handling, and forwarding of native callbacks to a managed object
 * through a GCHandle. Pointers are stored and read as 32-bit ints, so the offsets here assume
 * 4-byte pointers. The string helpers all end in the five-argument StringCompare, which reads the
 * length at offset 20 and picks inline or heap data by the capacity at offset 24. Node teardown
 * runs DestructIqNode or DestructIvNode before delete, and each erase routine recurses on one
 * child pointer and loops on the other. The On* callbacks all read one handle slot at offset 4 of
 * the receiver, which DestructRouterReceiver frees and zeroes.
 */
using System;
using Microsoft.VisualC;

internal partial class Module
{
	/// <summary>
	/// Zeroes only the first 4 bytes of h and returns h so the call can be chained; the two helpers
	/// below do the same for their types.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static ATL.im* ZeroInitIm(ATL.im* h)
	{
		*(int*)h = 0;
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static ATL.io* ZeroInitIo(ATL.io* h)
	{
		*(int*)h = 0;
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static ATL.ip* ZeroInitIp(ATL.ip* h)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Returns the address 44 bytes into the node, not the byte's value, so callers can read or
	/// write it in place; HmEraseSubtree tests the neighbouring byte at offset 45.
	/// </summary>
	public unsafe static sbyte* IqNodeColor(std.iq._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	/// <summary>
	/// Returns a fixed limit and ignores h; it does not depend on how many nodes exist.
	/// </summary>
	public unsafe static uint HmMaxSize(std.hm* h)
	{
		return 134217727u;
	}

	/// <summary>
	/// Reads the pointer stored at h+4 and returns the address 4 bytes past where it points, so the
	/// result is a slot inside that pointed-to block that the caller can overwrite.
	/// </summary>
	public unsafe static std.iq._Node** HmRoot(std.hm* h)
	{
		return (std.iq._Node**)(*(int*)((nint)h + 4) + 4);
	}

	/// <summary>
	/// Same arithmetic as HmRoot; the const and non-const forms return the same address.
	/// </summary>
	public unsafe static std.iq._Node** HmRootConst(std.hm* h)
	{
		return (std.iq._Node**)(*(int*)((nint)h + 4) + 4);
	}

	/// <summary>
	/// Writes nothing; the arguments are ignored and h comes back unchanged.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jg* ConstructJg(std.jg* h, std.du* _Parg, std.ia* _Al)
	{
		return h;
	}

	/// <summary>
	/// For this 24-byte node layout the byte sits at offset 20, and HhEraseSubtree checks offset
	/// 21.
	/// </summary>
	public unsafe static sbyte* ItNodeColor(std.it._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 20);
	}

	public unsafe static uint HhMaxSize(std.hh* h)
	{
		return 536870911u;
	}

	/// <summary>
	/// Same shape as HmRoot: dereference h+4, then step 4 bytes into that block.
	/// </summary>
	public unsafe static std.it._Node** HhRoot(std.hh* h)
	{
		return (std.it._Node**)(*(int*)((nint)h + 4) + 4);
	}

	public unsafe static std.it._Node** HhRootConst(std.hh* h)
	{
		return (std.it._Node**)(*(int*)((nint)h + 4) + 4);
	}

	/// <summary>
	/// Writes nothing and returns h; none of the other Construct* helpers with empty bodies write
	/// memory either.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jh* ConstructJh(std.jh* h, std.ie* _Parg, std.ic* _Al)
	{
		return h;
	}

	public unsafe static sbyte* IvNodeColor(std.iv._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	public unsafe static uint HeMaxSize(std.he* h)
	{
		return 134217727u;
	}

	/// <summary>
	/// Unlike HeRoot, this returns the pointer read from h+4 itself, without the extra 4-byte step,
	/// so it addresses the first field of the pointed-to block.
	/// </summary>
	public unsafe static std.iv._Node** HeLeftmost(std.he* h)
	{
		return (std.iv._Node**)(*(int*)((nint)h + 4));
	}

	public unsafe static std.iv._Node** HeRoot(std.he* h)
	{
		return (std.iv._Node**)(*(int*)((nint)h + 4) + 4);
	}

	public unsafe static std.iv._Node** HeRootConst(std.he* h)
	{
		return (std.iv._Node**)(*(int*)((nint)h + 4) + 4);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.ji* ConstructJi(std.ji* h, std.du* _Parg, std.ii* _Al)
	{
		return h;
	}

	/// <summary>
	/// Stores the node address as a 32-bit int in the iterator's first 4 bytes;
	/// HeConstIteratorNotEqual compares exactly that field.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.he.const_iterator* HeConstIteratorFromNode(std.he.const_iterator* h, std.iv._Node* _Pnode)
	{
		*(int*)h = (int)_Pnode;
		return h;
	}

	/// <summary>
	/// Delegates the move to dqq and returns the same iterator pointer so calls can be chained.
	/// </summary>
	public unsafe static std.he.const_iterator* HeConstIteratorIncrement(std.he.const_iterator* h)
	{
		dqq(h);
		return h;
	}

	/// <summary>
	/// Delegates to dqp and hands back h for chaining.
	/// </summary>
	public unsafe static std.he.const_iterator* HeConstIteratorDecrement(std.he.const_iterator* h)
	{
		dqp(h);
		return h;
	}

	/// <summary>
	/// Two iterators differ only when their stored node addresses differ; no other field is
	/// compared.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool HeConstIteratorNotEqual(std.he.const_iterator* h, std.he.const_iterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	/// <summary>
	/// Starts the iterator with a zero node field, which a later HhConstIteratorNotEqual-style
	/// comparison would treat as a distinct position from any real node.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.hh.const_iterator* HhConstIteratorInit(std.hh.const_iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Delegates to dqr and returns h.
	/// </summary>
	public unsafe static std.hh.const_iterator* HhConstIteratorIncrement(std.hh.const_iterator* h)
	{
		dqr(h);
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.hm.const_iterator* HmConstIteratorInit(std.hm.const_iterator* h)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Delegates to dqs and returns h.
	/// </summary>
	public unsafe static std.hm.const_iterator* HmConstIteratorIncrement(std.hm.const_iterator* h)
	{
		dqs(h);
		return h;
	}

	/// <summary>
	/// Frees a whole subtree: each pass recurses into the child pointer at offset 8, then follows
	/// the pointer at offset 0 iteratively, so recursion depth grows only along the offset-8 chain.
	/// </summary>
	public unsafe static void HmEraseSubtree(std.hm* h, std.iq._Node* _Rootnode)
	{
		std.iq._Node* ptr = _Rootnode;
		// A nonzero byte at offset 45 marks the node where the walk stops; that node is neither
		// destructed nor freed here.
		while (*(sbyte*)((nint)ptr + 45) == 0)
		{
			HmEraseSubtree(h, (std.iq._Node*)(*(int*)((nint)ptr + 8)));
			// The next node is read before _Rootnode is released, because its memory is not used
			// after delete.
			ptr = (std.iq._Node*)(*(int*)ptr);
			// The string member has to be released by the destructor first; delete alone would
			// leave its heap buffer allocated.
			DestructIqNode(_Rootnode);
			delete((void*)_Rootnode);
			_Rootnode = ptr;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.iq* ConstructIq(std.iq* h, std.du* _Parg, std.ia* _Al)
	{
		return h;
	}

	public unsafe static uint IaMaxSize(std.ia* h)
	{
		return 134217727u;
	}

	public unsafe static std.iq._Node* IyAllocate(std.iy* h, uint _Count)
	{
		return (std.iq._Node*)@new(_Count * 48u);
	}

	/// <summary>
	/// Runs the node's member teardown but leaves the 48-byte block itself allocated.
	/// </summary>
	public unsafe static void IyDestroy(std.iy* h, std.iq._Node* _Ptr)
	{
		DestructIqNode(_Ptr);
	}

	/// <summary>
	/// Copies the 4-byte pointer value from _Val into _Ptr; a null _Ptr makes the call a no-op,
	/// while _Val is always dereferenced.
	/// </summary>
	public unsafe static void IzConstruct(std.iz* h, std.iq._Node** _Ptr, std.iq._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same walk as HmEraseSubtree for 24-byte nodes: recurse at offset 8, loop along offset 0,
	/// stop where the byte at offset 21 is nonzero.
	/// </summary>
	public unsafe static void HhEraseSubtree(std.hh* h, std.it._Node* _Rootnode)
	{
		std.it._Node* ptr = _Rootnode;
		while (*(sbyte*)((nint)ptr + 21) == 0)
		{
			HhEraseSubtree(h, (std.it._Node*)(*(int*)((nint)ptr + 8)));
			ptr = (std.it._Node*)(*(int*)ptr);
			// These nodes are freed without a destructor call; JbDestroy and DestroyItNode
			// likewise do nothing.
			delete((void*)_Rootnode);
			_Rootnode = ptr;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.it* ConstructIt(std.it* h, std.ie* _Parg, std.ic* _Al)
	{
		return h;
	}

	public unsafe static uint IcMaxSize(std.ic* h)
	{
		return 536870911u;
	}

	/// <summary>
	/// Allocates 24 bytes per node, so a count of 3 asks for 72 bytes.
	/// </summary>
	public unsafe static std.it._Node* JbAllocate(std.jb* h, uint _Count)
	{
		return (std.it._Node*)@new(_Count * 24u);
	}

	public unsafe static void JbDestroy(std.jb* h, std.it._Node* _Ptr)
	{
	}

	public unsafe static void JcConstruct(std.jc* h, std.it._Node** _Ptr, std.it._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same pattern as HmEraseSubtree for the iv layout, with the stop byte at offset 45 and
	/// DestructIvNode releasing each node's string member before delete.
	/// </summary>
	public unsafe static void HeEraseSubtree(std.he* h, std.iv._Node* _Rootnode)
	{
		std.iv._Node* ptr = _Rootnode;
		while (*(sbyte*)((nint)ptr + 45) == 0)
		{
			HeEraseSubtree(h, (std.iv._Node*)(*(int*)((nint)ptr + 8)));
			ptr = (std.iv._Node*)(*(int*)ptr);
			DestructIvNode(_Rootnode);
			delete((void*)_Rootnode);
			_Rootnode = ptr;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.iv* ConstructIv(std.iv* h, std.du* _Parg, std.ii* _Al)
	{
		return h;
	}

	public unsafe static uint IiMaxSize(std.ii* h)
	{
		return 134217727u;
	}

	/// <summary>
	/// Allocates 48 bytes per node, matching the iq layout.
	/// </summary>
	public unsafe static std.iv._Node* JeAllocate(std.je* h, uint _Count)
	{
		return (std.iv._Node*)@new(_Count * 48u);
	}

	public unsafe static void JeDestroy(std.je* h, std.iv._Node* _Ptr)
	{
		DestructIvNode(_Ptr);
	}

	/// <summary>
	/// Null-checked pointer copy, the iv-typed twin of IzConstruct.
	/// </summary>
	public unsafe static void JfConstruct(std.jf* h, std.iv._Node** _Ptr, std.iv._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Takes _Parg by value and writes nothing; h is returned untouched, as in ConstructJk and
	/// ConstructJl.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jj* ConstructJj(std.jj* h, std.du _Parg)
	{
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jk* ConstructJk(std.jk* h, std.ie _Parg)
	{
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jl* ConstructJl(std.jl* h, std.du _Parg)
	{
		return h;
	}

	/// <summary>
	/// Reads the interface pointer held in lp's first 4 bytes and hands it to ATL's AtlComPtrAssign
	/// together with h's slot, returning the result cast to IHTMLObjectElement.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static IHTMLObjectElement* AssignComPtr(ATL.hb* h, ATL.hb* lp)
	{
		IUnknown* ptr = (IUnknown*)(*(int*)lp);
		return (IHTMLObjectElement*)AtlComPtrAssign((IUnknown**)h, ptr);
	}

	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool StringNotEqual(std.bl* _Left, std.bl* _Right)
	{
		// The right string's length lives at offset 20 and its capacity at offset 24.
		uint count = (uint)(*(int*)((nint)_Right + 20));
		sbyte* ptr;
		// A capacity of 16 or more means the characters are on the heap and offset 4 holds a
		// pointer to them; below 16 the characters sit inline starting at offset 4.
		if (16u <= (uint)(*(int*)((nint)_Right + 24)))
		{
			ptr = (sbyte*)(*(int*)((nint)_Right + 4));
		}
		else
		{
			ptr = (sbyte*)((nint)_Right + 4);
		}
		// Compares the whole of _Left (offset 0, its own length) against the right characters; any
		// nonzero result means the strings differ.
		return StringCompare(_Left, 0u, (uint)(*(int*)((nint)_Left + 20)), ptr, count) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool StringEquals(std.bl* _Left, sbyte* _Right)
	{
		// The C string's length comes from strlen, so _Right has to be NUL-terminated, and any
		// bytes after its first NUL are not compared.
		uint length = strlen(_Right);
		return StringCompare(_Left, 0u, (uint)(*(int*)((nint)_Left + 20)), _Right, length) == 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool StringEquals(std.bl* _Left, std.bl* _Right)
	{
		// Same inline-or-heap choice as StringNotEqual; equality needs a zero compare result,
		// which also demands equal lengths.
		uint count = (uint)(*(int*)((nint)_Right + 20));
		sbyte* ptr;
		if (16u <= (uint)(*(int*)((nint)_Right + 24)))
		{
			ptr = (sbyte*)(*(int*)((nint)_Right + 4));
		}
		else
		{
			ptr = (sbyte*)((nint)_Right + 4);
		}
		return StringCompare(_Left, 0u, (uint)(*(int*)((nint)_Left + 20)), ptr, count) == 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool StringLess(std.bl* _Left, std.bl* _Right)
	{
		// Less-than is a negative compare result, e.g. "ab" against "abc" gives -1 because the
		// shared prefix matches and the left is shorter.
		uint count = (uint)(*(int*)((nint)_Right + 20));
		sbyte* ptr;
		if (16u <= (uint)(*(int*)((nint)_Right + 24)))
		{
			ptr = (sbyte*)(*(int*)((nint)_Right + 4));
		}
		else
		{
			ptr = (sbyte*)((nint)_Right + 4);
		}
		return StringCompare(_Left, 0u, (uint)(*(int*)((nint)_Left + 20)), ptr, count) < 0;
	}

	/// <summary>
	/// Does nothing; none of these node-pointer destroy helpers has any teardown work.
	/// </summary>
	public unsafe static void DestroyIqNodePtr(std.iq._Node** _Ptr)
	{
	}

	public unsafe static void DestroyItNodePtr(std.it._Node** _Ptr)
	{
	}

	public unsafe static void DestroyIvNodePtr(std.iv._Node** _Ptr)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.iz* ConstructIz(std.iz* h, std.ia* __unnamed000)
	{
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jc* ConstructJc(std.jc* h, std.ic* __unnamed000)
	{
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jf* ConstructJf(std.jf* h, std.ii* __unnamed000)
	{
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.iy* ConstructIy(std.iy* h, std.ia* __unnamed000)
	{
		return h;
	}

	/// <summary>
	/// The second argument is ignored; only the count sets the size, 48 bytes per node.
	/// </summary>
	public unsafe static std.iq._Node* AllocateIqNodes(uint _Count, std.iq._Node* __unnamed001)
	{
		return (std.iq._Node*)@new(_Count * 48u);
	}

	/// <summary>
	/// Runs DestructIqNode on the node and leaves its memory allocated.
	/// </summary>
	public unsafe static void DestroyIqNode(std.iq._Node* _Ptr)
	{
		DestructIqNode(_Ptr);
	}

	public unsafe static void ConstructIqNodePtr(std.iq._Node** _Ptr, std.iq._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.jb* ConstructJb(std.jb* h, std.ic* __unnamed000)
	{
		return h;
	}

	/// <summary>
	/// Allocates 24 bytes per node and ignores the second argument.
	/// </summary>
	public unsafe static std.it._Node* AllocateItNodes(uint _Count, std.it._Node* __unnamed001)
	{
		return (std.it._Node*)@new(_Count * 24u);
	}

	/// <summary>
	/// Empty, consistent with HhEraseSubtree freeing these nodes without a destructor call.
	/// </summary>
	public unsafe static void DestroyItNode(std.it._Node* _Ptr)
	{
	}

	public unsafe static void ConstructItNodePtr(std.it._Node** _Ptr, std.it._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static std.je* ConstructJe(std.je* h, std.ii* __unnamed000)
	{
		return h;
	}

	/// <summary>
	/// Allocates 48 bytes per iv node; the second argument is unused.
	/// </summary>
	public unsafe static std.iv._Node* AllocateIvNodes(uint _Count, std.iv._Node* __unnamed001)
	{
		return (std.iv._Node*)@new(_Count * 48u);
	}

	public unsafe static void DestroyIvNode(std.iv._Node* _Ptr)
	{
		DestructIvNode(_Ptr);
	}

	public unsafe static void ConstructIvNodePtr(std.iv._Node** _Ptr, std.iv._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Always tears the node down; bit 0 of o alone decides whether the block is also freed, so o =
	/// 1 deletes it and o = 0 only destructs it and leaves the memory for the caller.
	/// </summary>
	public unsafe static void* DeleteIqNode(std.iq._Node* h, uint o)
	{
		// The member teardown runs before any delete, so the string buffer is released while the
		// node is still valid.
		DestructIqNode(h);
		if ((o & 1u) != 0u)
		{
			delete((void*)h);
		}
		// Returns h even when it was just freed; the pointer may only be compared, not
		// dereferenced.
		return h;
	}

	public unsafe static void* DeleteIvNode(std.iv._Node* h, uint o)
	{
		DestructIvNode(h);
		if ((o & 1u) != 0u)
		{
			delete((void*)h);
		}
		return h;
	}

	/// <summary>
	/// The string member starts 12 bytes into the node, so its capacity field sits at node+36 and
	/// its data field at node+16.
	/// </summary>
	public unsafe static void DestructIqNode(std.iq._Node* h)
	{
		std.iq._Node* ptr = (std.iq._Node*)((nint)h + 12);
		std.iq._Node* ptr2 = (std.iq._Node*)((nint)ptr + 24);
		// A capacity of 16 or more means the data field holds a heap pointer that must be freed;
		// e.g. capacity 31 frees the buffer, capacity 15 frees nothing.
		if ((uint)(*(int*)ptr2) >= 16u)
		{
			delete((void*)(*(int*)((nint)ptr + 4)));
		}
		*(int*)ptr2 = 15;
		*(int*)((nint)ptr + 20) = 0;
		*(sbyte*)((nint)ptr + 4) = 0;
	}

	/// <summary>
	/// Same teardown as DestructIqNode for the iv layout; afterwards the member reads as empty with
	/// inline storage, capacity 15 and length 0.
	/// </summary>
	public unsafe static void DestructIvNode(std.iv._Node* h)
	{
		std.iv._Node* ptr = (std.iv._Node*)((nint)h + 12);
		std.iv._Node* ptr2 = (std.iv._Node*)((nint)ptr + 24);
		if ((uint)(*(int*)ptr2) >= 16u)
		{
			delete((void*)(*(int*)((nint)ptr + 4)));
		}
		*(int*)ptr2 = 15;
		*(int*)((nint)ptr + 20) = 0;
		*(sbyte*)((nint)ptr + 4) = 0;
	}

	/// <summary>
	/// Compares all of h against all of _Right, choosing _Right's inline or heap characters by its
	/// capacity.
	/// </summary>
	public unsafe static int StringCompare(std.bl* h, std.bl* _Right)
	{
		uint count = (uint)(*(int*)((nint)_Right + 20));
		sbyte* ptr;
		if (16u <= (uint)(*(int*)((nint)_Right + 24)))
		{
			ptr = (sbyte*)(*(int*)((nint)_Right + 4));
		}
		else
		{
			ptr = (sbyte*)((nint)_Right + 4);
		}
		return StringCompare(h, 0u, (uint)(*(int*)((nint)h + 20)), ptr, count);
	}

	/// <summary>
	/// Uses strlen for the right-hand length, so _Ptr has to be NUL-terminated.
	/// </summary>
	public unsafe static int StringCompare(std.bl* h, sbyte* _Ptr)
	{
		uint num = strlen(_Ptr);
		return StringCompare(h, 0u, (uint)(*(int*)((nint)h + 20)), _Ptr, num);
	}

	/// <summary>
	/// Compares up to _N0 characters of h from _Off against _Count bytes at _Ptr and returns the
	/// memcmp result or a length-based -1, 0 or 1.
	/// </summary>
	public unsafe static int StringCompare(std.bl* h, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
	{
		// An offset past h's length goes to eei before any arithmetic; an offset equal to the
		// length is allowed and leaves zero characters to compare.
		if ((uint)(*(int*)((nint)h + 20)) < _Off)
		{
			eei((std._String_base*)h);
		}
		// The number of characters after _Off; _N0 is clamped to it so the comparison never reads
		// past h's end.
		uint num = (uint)(*(int*)((nint)h + 20)) - _Off;
		if (num < _N0)
		{
			_N0 = num;
		}
		// With nothing left on the left side memcmp is skipped, so an empty left gives -1 against
		// non-empty input and 0 against empty input.
		if (_N0 != 0u)
		{
			// Only the shorter of the two lengths is compared, e.g. 3 left characters against 5
			// right bytes compares 3.
			uint num2 = (_N0 < _Count) ? _N0 : _Count;
			nint data;
			if (16u <= (uint)(*(int*)((nint)h + 24)))
			{
				data = *(int*)((nint)h + 4);
			}
			else
			{
				data = (nint)h + 4;
			}
			// The memcmp value is returned as is, so callers should test only its sign.
			int num3 = (int)memcmp((void*)(data + (int)_Off), (void*)_Ptr, num2);
			if (num3 != 0)
			{
				return num3;
			}
		}
		// Once the shared prefix matches, the shorter side orders first: "abc" against "abcd"
		// gives 3 < 4 and returns -1, while "abcd" against "abc" returns 1.
		if (_N0 < _Count)
		{
			return -1;
		}
		return (_N0 != _Count) ? 1 : 0;
	}

	/// <summary>
	/// Forwards to the multibyte case-insensitive compare _mbsicmp, reinterpreting the signed char
	/// pointers as bytes.
	/// </summary>
	public unsafe static int _tcsicmp(sbyte* _s1, sbyte* _s2)
	{
		return _mbsicmp((byte*)_s1, (byte*)_s2);
	}

	/// <summary>
	/// Forwards to _mbsnbcpy, which copies at most _n bytes rather than _n characters.
	/// </summary>
	public unsafe static sbyte* _tcsncpy(sbyte* _s1, sbyte* _s2, uint _n)
	{
		return (sbyte*)_mbsnbcpy((byte*)_s1, (byte*)_s2, _n);
	}

	/// <summary>
	/// Converts pSrc into h with VariantChangeType; a null pSrc means converting h in place.
	/// </summary>
	public unsafe static void ChangeVariantType(_variant_t* h, ushort vartype, _variant_t* pSrc)
	{
		if (pSrc == null)
		{
			pSrc = h;
		}
		// An in-place call whose type already equals vartype is skipped; a separate source is
		// always converted, even when the types match.
		if (h != pSrc || vartype != *(ushort*)h)
		{
			int num = VariantChangeType((tagVARIANT*)h, (tagVARIANT*)pSrc, 0, vartype);
			// A negative return is a failure HRESULT and is passed to _com_issue_error.
			if (num < 0)
			{
				_com_issue_error(num);
			}
		}
	}

	/// <summary>
	/// Sets the type field to 8 and stores eeg's result in the value field at offset 8; the
	/// previous contents of h are not released.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static _variant_t* VariantFromString(_variant_t* h, sbyte* pSrc)
	{
		*(short*)h = 8;
		*(int*)((nint)h + 8) = eeg(pSrc);
		return h;
	}

	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool VariantEqualsRef(_variant_t* h, tagVARIANT* varSrc)
	{
		// Thin wrapper that forwards to VariantEquals.
		return VariantEquals(h, varSrc);
	}

	/// <summary>
	/// Returns false for a null pSrc, true for the same address, false for differing type fields,
	/// and otherwise compares the value at offset 8 with a width chosen by the type code.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool VariantEquals(_variant_t* h, tagVARIANT* pSrc)
	{
		bool result;
		if (pSrc == null)
		{
			result = false;
		}
		else if (h == (_variant_t*)pSrc)
		{
			result = true;
		}
		else
		{
			ushort num = *(ushort*)h;
			if (num != *(ushort*)pSrc)
			{
				result = false;
			}
			else
			{
				switch (num)
				{
				// Types 0 and 1 carry no value, so matching type fields are enough.
				case 0:
				case 1:
					result = true;
					break;
				case 2:
					result = *(short*)((nint)h + 8) == *(short*)((nint)pSrc + 8);
					break;
				case 3:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 4:
					result = *(float*)((nint)h + 8) == *(float*)((nint)pSrc + 8);
					break;
				case 5:
					result = *(double*)((nint)h + 8) == *(double*)((nint)pSrc + 8);
					break;
				case 7:
					result = *(double*)((nint)h + 8) == *(double*)((nint)pSrc + 8);
					break;
				case 6:
					// Type 6 compares the 8 value bytes bitwise rather than numerically.
					result = memcmp((void*)((nint)h + 8), (void*)((nint)pSrc + 8), 8u) == 0;
					break;
				case 8:
					// Type 8 first compares the byte lengths from SysStringByteLen, then the bytes
					// themselves, so two values equal byte for byte compare equal.
					result = SysStringByteLen((byte*)(*(int*)((nint)h + 8))) == SysStringByteLen((byte*)(*(int*)((nint)pSrc + 8))) && memcmp((byte*)(*(int*)((nint)h + 8)), (byte*)(*(int*)((nint)pSrc + 8)), SysStringByteLen((byte*)(*(int*)((nint)h + 8)))) == 0;
					break;
				case 9:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 10:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 11:
					result = *(short*)((nint)h + 8) == *(short*)((nint)pSrc + 8);
					break;
				case 13:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 14:
					// Type 14 compares all 16 bytes of both variants, including the type field and
					// the bytes before offset 8.
					result = memcmp((void*)h, (void*)pSrc, 16u) == 0;
					break;
				case 16:
					result = *(sbyte*)((nint)h + 8) == *(sbyte*)((nint)pSrc + 8);
					break;
				case 17:
					result = *(byte*)((nint)h + 8) == *(byte*)((nint)pSrc + 8);
					break;
				case 18:
					result = *(ushort*)((nint)h + 8) == *(ushort*)((nint)pSrc + 8);
					break;
				case 19:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 20:
					result = *(long*)((nint)h + 8) == *(long*)((nint)pSrc + 8);
					break;
				case 21:
					result = *(long*)((nint)h + 8) == *(long*)((nint)pSrc + 8);
					break;
				case 22:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				case 23:
					result = *(int*)((nint)h + 8) == *(int*)((nint)pSrc + 8);
					break;
				// Any type code without a case, including 12 and 15, goes to _com_issue_error with
				// a fixed error code; false is returned only if that call comes back.
				default:
					_com_issue_error(-2147024809);
					result = false;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Clears the first 4 bytes, leaving h with no data block.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static _bstr_t* InitBstr(_bstr_t* h)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Writes the type field and the value for codes 10, 11 and 3 only; any other code goes to
	/// _com_issue_error and h is left unwritten.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static _variant_t* VariantFromLong(_variant_t* h, int lSrc, ushort vtSrc)
	{
		switch (vtSrc)
		{
		case 10:
			*(short*)h = 10;
			*(int*)((nint)h + 8) = lSrc;
			break;
		// The value becomes 0 for zero and -1 for anything else, so lSrc 5 stores -1.
		case 11:
			*(short*)h = 11;
			*(short*)((nint)h + 8) = (short)((lSrc == 0) ? 0 : -1);
			break;
		case 3:
			*(short*)h = 3;
			*(int*)((nint)h + 8) = lSrc;
			break;
		default:
			_com_issue_error(-2147024809);
			break;
		}
		return h;
	}

	/// <summary>
	/// Assigns lSrc while keeping the existing type where it can; other types are cleared and
	/// become type 3.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static _variant_t* AssignVariantLong(_variant_t* h, int lSrc)
	{
		ushort num = *(ushort*)h;
		// Types 3 and 10 keep their type and take lSrc unchanged; type 11 stores 0 or -1 as in
		// VariantFromLong.
		if (num == 3 || num == 10)
		{
			*(int*)((nint)h + 8) = lSrc;
		}
		else if (num == 11)
		{
			*(short*)((nint)h + 8) = (short)((lSrc == 0) ? 0 : -1);
		}
		else
		{
			// The old contents are released before the type is overwritten; a failing clear is
			// passed to _com_issue_error before anything is written.
			int num3 = VariantClear((tagVARIANT*)h);
			if (num3 < 0)
			{
				_com_issue_error(num3);
			}
			*(short*)h = 3;
			*(int*)((nint)h + 8) = lSrc;
		}
		return h;
	}

	/// <summary>
	/// Returns a fresh copy of the string held in the data block's first field, or null when that
	/// field is zero.
	/// </summary>
	public unsafe static ushort* CopyBstrData(_bstr_t.Data_t* h)
	{
		ushort* result = null;
		uint num = (uint)(*(int*)h);
		if (num != 0)
		{
			// The copy is made with the source's byte length, so characters after an embedded NUL
			// are kept.
			ushort* ptr = (ushort*)SysAllocStringByteLen((byte*)(*(int*)h), SysStringByteLen((byte*)num));
			// A null result from SysAllocStringByteLen goes to _com_issue_error.
			if (ptr == null)
			{
				_com_issue_error(-2147024882);
			}
			result = ptr;
		}
		return result;
	}

	public unsafe static sbyte* _tcslwr(sbyte* _s1)
	{
		return (sbyte*)_mbslwr((byte*)_s1);
	}

	/// <summary>
	/// Drops any existing data block, then builds a new 12-byte block holding a copy of s.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static _bstr_t* AssignBstr(_bstr_t* h, ushort* s)
	{
		uint num = (uint)(*(int*)h);
		// The old block is handed to cum and the slot is zeroed before the new allocation, so a
		// failure later leaves h holding no block.
		if (num != 0)
		{
			cum((_bstr_t.Data_t*)num);
			*(int*)h = 0;
		}
		// The 12-byte block holds the string at offset 0, a zero at offset 4 and a 1 at offset 8.
		_bstr_t.Data_t* ptr = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* ptr2;
		bool flag = false;
		try
		{
			if (ptr != null)
			{
				*(int*)((nint)ptr + 4) = 0;
				*(int*)((nint)ptr + 8) = 1;
				int num2 = (int)SysAllocString(s);
				*(int*)ptr = num2;
				// A zero result for non-null s means the copy failed; a null s legitimately yields
				// a zero string.
				if (num2 == 0 && s != null)
				{
					_com_issue_error(-2147024882);
				}
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
			// The flag is set only after every step in the try block has run, so the finally block
			// frees the new block only when an exception left it unfinished.
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete((void*)ptr);
			}
		}
		*(int*)h = (int)ptr2;
		// A null block means @new failed, and it is reported only after h's slot has been written.
		if (ptr2 == null)
		{
			_com_issue_error(-2147024882);
		}
		return h;
	}

	/// <summary>
	/// Destructs the receiver and frees it only when bit 0 of o is set, matching DeleteIqNode.
	/// </summary>
	public unsafe static void* DeleteRouterReceiver(managed_router_receiver* h, uint o)
	{
		DestructRouterReceiver(h);
		if ((o & 1u) != 0u)
		{
			delete((void*)h);
		}
		return h;
	}

	public unsafe static void DestructRouterReceiver(managed_router_receiver* h)
	{
		// The GCHandle is stored as a 32-bit int at offset 4.
		managed_router_receiver* ptr = (managed_router_receiver*)((nint)h + 4);
		System.Runtime.InteropServices.GCHandle gCHandle = default(System.Runtime.InteropServices.GCHandle);
		nint value = default(nint);
		value = new IntPtr(*(int*)ptr);
		gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		System.Runtime.InteropServices.GCHandle gCHandle2 = gCHandle;
		// Freeing the handle releases the managed object for collection; the slot is then zeroed
		// so the freed value is not kept.
		gCHandle2.Free();
		*(int*)ptr = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from offset 4 and forwards the event to the target only when it is
	/// non-null.
	/// </summary>
	public unsafe static void OnRouterEvent(managed_router_receiver* h, int dvdEvent, int parameter)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_RouterEvent(dvdEvent, parameter);
		}
	}

	/// <summary>
	/// Same handle lookup and null test as OnRouterEvent, forwarding the title number.
	/// </summary>
	public unsafe static void OnTitle(managed_router_receiver* h, int nTitle)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_Title(nTitle);
		}
	}

	/// <summary>
	/// Forwards the chapter number through the same handle slot.
	/// </summary>
	public unsafe static void OnChapter(managed_router_receiver* h, int nChapter)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_Chapter(nChapter);
		}
	}

	/// <summary>
	/// Passes both time values unchanged, elapsed first.
	/// </summary>
	public unsafe static void OnCurrentTime(managed_router_receiver* h, int nElapsedTime, int nTotalTime)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_CurrentTime(nElapsedTime, nTotalTime);
		}
	}

	/// <summary>
	/// Passes the current and maximum angle in that order.
	/// </summary>
	public unsafe static void OnAngle(managed_router_receiver* h, int nCurrentAngle, int nMaxAngle)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_Angle(nCurrentAngle, nMaxAngle);
		}
	}

	/// <summary>
	/// Forwards the play state as received.
	/// </summary>
	public unsafe static void OnState(managed_router_receiver* h, int nPlayState)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_State(nPlayState);
		}
	}

	/// <summary>
	/// Forwards the speed state through the same handle lookup.
	/// </summary>
	public unsafe static void OnSpeedState(managed_router_receiver* h, int nSpeedState)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_SpeedState(nSpeedState);
		}
	}

	/// <summary>
	/// Passes the coordinates and button state in the order received.
	/// </summary>
	public unsafe static void OnMouseEvent(managed_router_receiver* h, int x, int y, int nButtonState)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_MouseEvent(x, y, nButtonState);
		}
	}

	/// <summary>
	/// Forwards to Fire_UOPS with the value unchanged.
	/// </summary>
	public unsafe static void OnUops(managed_router_receiver* h, int nUops)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_UOPS(nUops);
		}
	}

	/// <summary>
	/// Forwards the domain value through the same handle slot.
	/// </summary>
	public unsafe static void OnDomain(managed_router_receiver* h, int nDomain)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_Domain(nDomain);
		}
	}

	/// <summary>
	/// Forwards to Fire_FullScreenEvent; like every callback here it silently does nothing when the
	/// handle's target is null.
	/// </summary>
	public unsafe static void OnFullScreen(managed_router_receiver* h, int nFullScreen)
	{
		IntPtr value = default(IntPtr);
		value = new IntPtr(*(int*)((nint)h + 4));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
		if (gCHandle.Target != null)
		{
			value = default(IntPtr);
			value = new IntPtr(*(int*)((nint)h + 4));
			System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)value;
			((IRouterReceivable)gCHandle2.Target).Fire_FullScreenEvent(nFullScreen);
		}
	}
}
