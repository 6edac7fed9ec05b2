/*
 * Gives a native method-editor module small helpers that work directly on the memory of MFC, ATL,
 * grid and standard-library objects. Most helpers read or write fields at fixed byte offsets, or
 * wrap a single Win32 or MFC call around a window handle stored at offset 32. Grid command objects
 * reach the owning grid by stepping back 128 bytes from the CGXGridCore pointer, then pass their
 * work to grid-side Execute functions. The string, BSTR and allocator helpers assume a string
 * layout with the size at offset 16 and the capacity at 20, and their allocations go through
 * AllocateBytes. Pointers are stored and read as 32-bit ints throughout, so every layout here
 * assumes a 32-bit process.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
internal partial class Module1 : Native
{
	/// <summary>
	/// Copies the 8-byte selection record as two 4-byte fields from s into h and returns h, so it
	/// can be used as an assignment that returns the target.
	/// </summary>
	[SpecialName]
	internal unsafe static CGXBCurrencyEdit.tagSelData* CopySelData(CGXBCurrencyEdit.tagSelData* h, CGXBCurrencyEdit.tagSelData* s)
	{
		*(int*)h = *(int*)s;
		*(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
		return h;
	}

	/// <summary>
	/// Frees what the exception pointer holds by passing it to the runtime's destroy routine, which
	/// pairs with CopyExceptionPtr.
	/// </summary>
	internal unsafe static void DestroyExceptionPtr(std.exception_ptr* h)
	{
		__ExceptionPtrDestroy(h);
	}

	[SpecialName]
	internal unsafe static std.exception_ptr* CopyExceptionPtr(std.exception_ptr* h, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(h, _Rhs);
		return h;
	}

	/// <summary>
	/// Copying a container base does not share the source's proxy: only the first field of h is
	/// zeroed, and _Rhs is not read.
	/// </summary>
	[SpecialName]
	internal unsafe static std._Container_base12* InitContainerBase(std._Container_base12* h, std._Container_base12* _Rhs)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Copies the parent's first field into the iterator only when a parent is given. With a null
	/// parent the iterator keeps whatever it held before.
	/// </summary>
	internal unsafe static void IteratorAdopt(std._Iterator_base12* h, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
            *(int*)h = *(int*)_Parent;
        }
	}

	/// <summary>
	/// The object carries no state, so copying it only hands back the destination.
	/// </summary>
	[SpecialName]
	internal unsafe static std.bn* CopyTrivialObject(std.bn* h, std.bn* _Rhs)
	{
		return h;
	}

	/// <summary>
	/// Reports every command id as executable for every row, whatever the arguments.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GridCanExecute(CMethodEditorGrid* h, uint id, uint nRow)
	{
		return true;
	}

	internal unsafe static void GridEmptyHandler(CMethodEditorGrid* h)
	{
	}

	internal unsafe static void GridEmptyHandler2(CMethodEditorGrid* h)
	{
	}

	/// <summary>
	/// Any negative HRESULT is a failure and is raised through _com_issue_error. Zero and positive
	/// values, including success codes that carry information, return normally.
	/// </summary>
	internal static void CheckHResult(int hr)
	{
		if (hr < 0) _com_issue_error(hr);
	}

	[SpecialName]
	internal unsafe static _variant_t* VariantCopyConstruct(_variant_t* h, _variant_t* varSrc)
	{
		// The destination is initialised first so that VariantCopy sees an empty variant and has
		// nothing to clear before it writes.
		VariantInit((tagVARIANT*)h);
		int hr = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
		// A failed copy raises instead of returning, so callers never get back a half-copied
		// variant.
		if (hr < 0) _com_issue_error(hr);
		return h;
	}

	/// <summary>
	/// Each Get…CmdClass helper returns the runtime class of the CGXCommand base, not a class of
	/// its own.
	/// </summary>
	internal unsafe static CRuntimeClass* GetClearTableCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteClearTableCmd(CClearTableCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		// The grid-core part sits 128 bytes into the method-editor grid, so subtracting 128 gives
		// the outer object. A null pGrid is passed through as null and is not offset, so it never
		// becomes a bogus non-null pointer. For example, a grid-core pointer at 0x2080 gives a
		// grid at 0x2000.
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;

		// The grid-side function does the work and its result is returned unchanged. The same
		// pattern repeats for the copy, paste, delete, append, insert, cut and paste-row commands
		// below.
		return CMethodEditorGrid__ExecuteClearTableCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetCopyTableCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteCopyTableCmd(CCopyTableCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecuteCopyTableCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetPasteTableCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecutePasteTableCmd(CPasteTableCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecutePasteTableCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetDeleteRowCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteDeleteRowCmd(CDeleteRowCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecuteDeleteRowCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetAppendRowCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteAppendRowCmd(CAppendRowCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecuteAppendRowCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetInsertRowCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteInsertRowCmd(CInsertRowCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecuteInsertRowCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetCutRowCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecuteCutRowCmd(CCutRowCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecuteCutRowCmd(grid, ctType, h);
	}

	internal unsafe static CRuntimeClass* GetPasteRowCmdClass()
	{
		return CGXCommand__GetThisClass();
	}

	internal unsafe static int ExecutePasteRowCmd(CPasteRowCmd* h, CGXGridCore* pGrid, GXCmdType ctType)
	{
		CMethodEditorGrid* grid;
		if (pGrid != null) grid = (CMethodEditorGrid*)((byte*)pGrid - 128);
		else grid = null;
		return CMethodEditorGrid__ExecutePasteRowCmd(grid, ctType, h);
	}

	internal unsafe static void DestroyInsertRowCmd(CInsertRowCmd* h)
	{
		// The command is destroyed through its CGXCommand base destructor.
		CGXCommand__Destroy((CGXCommand*)h);
	}

	internal unsafe static void DestroyAppendRowCmd(CAppendRowCmd* h)
	{
		CGXCommand__Destroy((CGXCommand*)h);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GridIsValidNumber(CMethodEditorGrid* h, ATL.CStringT* newValue)
	{
		int separatorCount = 0;

		// The string is passed to dek before anything is read from it.
		dek(newValue);
		sbyte decimalSeparator = GetLocaleDecimalSeparator();
		// The caller's string is changed in place: every '.' (character 46) becomes the locale's
		// decimal separator, so "3.5" is checked as "3,5" in a comma locale.
		CStringT__Replace(newValue, 46, decimalSeparator);

		sbyte *pch = CSimpleStringT__GetString((ATL.CSimpleStringT*)newValue);

		// An empty string is not a number.
		if (*pch == 0)
		{
			return false;
		}

		// One leading sign is allowed and skipped. A lone "+" or "-" then meets the terminator at
		// once and is accepted.
		if (*pch == '+' || *pch == '-')
		{
			pch++;
		}

		while (*pch != 0)
		{
			// Only digits and the separator may appear after the sign. Any other character rejects
			// the string at once, so "12a" fails at the 'a'.
			if ((*pch >= '0' && *pch <= '9') || *pch == decimalSeparator)
			{
				if (*pch == decimalSeparator)
				{
					separatorCount++;
				}

				pch++;

				continue;
			}
			else
			{
				return false;
			}
		}
		// A second separator rejects the value after the scan. For example, "1,2,3" counts two
		// separators and is rejected, while "-12,5" is accepted.
		if (separatorCount > 1) return false;
		return true;
	}

	internal unsafe static int GridOnCellClicked(CMethodEditorGrid* h, uint nRow, uint nCol, uint flags, CPoint point)
	{
		int result;
		// When bit 4 of the flags is set, the click is not passed to the grid core and 0 is
		// returned. Otherwise the base handler runs and 1 is returned.
		if ((flags & 4u) != 0u)
		{
			result = 0;
		}
		else
		{
			CGXGridCore__OnCellClicked((CGXGridCore*)h, nRow, nCol, flags, point);
			result = 1;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEquals(ATL.CStringT* str1, sbyte* psz2)
	{
		bool result;
		// Equality depends only on CStringT::Compare returning zero.
		if (CStringT__Compare(str1, psz2) == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEquals(ATL.CStringT* str1, ATL.CStringT* str2)
	{
		bool result;
		// Compares against the second string's character buffer, so the rule is the same as in the
		// char-pointer overload.
		if (CStringT__Compare(str1, CSimpleStringT__GetString((ATL.CSimpleStringT*)str2)) == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static void EnableWnd(CWnd* h)
	{
		// Enables the window whose handle is stored at offset 32 of the CWnd. DisableWnd passes 0
		// to the same call.
		EnableWindow(*(int*)((byte*)h + 32), 1);
	}

	internal unsafe static void DisableWnd(CWnd* h)
	{
		EnableWindow(*(int*)((byte*)h + 32), 0);
	}

	internal unsafe static void WndDoDataExchange(CWnd* h, CDataExchange* pDX)
	{
	}

	internal unsafe static HINSTANCE__* AfxGetInstanceHandle()
	{
		// The instance handle is read from offset 8 of the module state. AfxSetResourceHandle
		// writes offset 12 of the same state.
		return (HINSTANCE__*)*(int*)((byte*)AfxGetModuleState() + 8);
	}

	internal static int _AfxInitManaged()
	{
        return 0;
	}

	internal unsafe static char* GetBstr(ATL.CComBSTR* h)
	{
		// Returns the raw BSTR held in the wrapper's only field. Ownership stays with the wrapper.
		return (char*)*(int*)h;
	}

	internal unsafe static int MenuModifyItem(CMenu* h, uint nPosition, uint nFlags, uint nIDNewItem, sbyte* lpszNewItem)
	{
		// Calls ModifyMenuA on the menu handle stored at offset 4 of the CMenu.
		return ModifyMenuA(*(int*)((byte*)h + 4), nPosition, nFlags, nIDNewItem, lpszNewItem);
	}

	internal unsafe static CObject** ObListHead(CObList* h)
	{
		// The head node pointer is at offset 4, and a node's object slot is 8 bytes into the node.
		// The result is the address of that slot, not the object itself.
		return (CObject**)(*(int*)((byte*)h + 4) + 8L);
	}

	internal unsafe static int ObListIsEmpty(CObList* h)
	{
		int result;
		// The list is empty when the element count at offset 12 is zero. In that case 1 is
		// returned, otherwise 0.
		if (*(int*)((byte*)h + 12) == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static uint* DWordArrayElementAt(CDWordArray* h, int nIndex)
	{
		// Indices are checked against the element count at offset 8, and anything outside 0 to
		// count-1 throws. For example, with 3 elements, index 2 returns the data pointer at offset
		// 4 plus 8, and index 3 throws.
		if (nIndex < 0 || nIndex >= *(int*)((byte*)h + 8))
		{
			AfxThrowInvalidArgException();
		}
		return (uint*)(*(int*)((byte*)h + 4) + nIndex * 4);
	}

	internal unsafe static uint* DWordArrayIndex(CDWordArray* h, int nIndex)
	{
		if (nIndex < 0 || nIndex >= *(int*)((byte*)h + 8))
		{
			AfxThrowInvalidArgException();
		}
		return (uint*)(*(int*)((byte*)h + 4) + nIndex * 4);
	}

	internal unsafe static void ObjectSerialize(CObject* h, CArchive* ar)
	{
	}

	internal unsafe static void ObjectAssertValid(CObject* h)
	{
	}

	internal unsafe static void ObjectDump(CObject* h, CDumpContext* dc)
	{
	}

	internal unsafe static char* BstrCopy(ATL.CComBSTR* h)
	{
		char* result;
		// A null BSTR copies to null. Any other BSTR gets a new allocation with the same byte
		// length and contents, which the caller then owns.
		if (*(int*)h == 0)
		{
			result = null;
		}
		else if (*(int*)h != 0)
		{
			result = SysAllocStringByteLen(*(int*)h, SysStringByteLen(*(int*)h));
		}
		else
		{
			result = SysAllocStringByteLen(0, 0u);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BstrIsEmpty(ATL.CComBSTR* h)
	{
		bool result;
		if (*(int*)h == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static ATL.CComBSTR* BstrAssign(ATL.CComBSTR* h, ATL.CComBSTR* src)
	{
		// Nothing happens when both wrappers already hold the same BSTR. Without this check the
		// shared string would be freed before it was copied.
		if (*(int*)h != *(int*)src)
		{
			SysFreeString(*(int*)h);
			*(int*)h = (int)BstrCopy(src);
			// If the source was non-null but no copy came back, the allocation failed, and the
			// out-of-memory HRESULT is raised. ThrowHResult turns that code into a memory
			// exception.
			if (*(int*)src != 0 && *(int*)h == 0)
			{
				ThrowHResult(unchecked((int)0x8007000E));
			}
		}
		return h;
	}

	internal unsafe static void BstrFree(ATL.CComBSTR* h)
	{
		SysFreeString(*(int*)h);
	}

	/// <summary>
	/// Only zeroes the pointer. No BSTR is allocated until a value is assigned.
	/// </summary>
	internal unsafe static ATL.CComBSTR* BstrInit(ATL.CComBSTR* h)
	{
		*(int*)h = 0;
		return h;
	}

	internal unsafe static void* AllocateObject(uint nSize)
	{
		return @new(nSize);
	}

	internal unsafe static void ObjectDestroy(CObject* h)
	{
	}

	internal unsafe static CObject* ObjectIdentity(CObject* h)
	{
		return h;
	}

	internal unsafe static void FreeObject(void* p)
	{
		delete(p);
	}

	internal static void ThrowHResult(int hr)
	{
		// The out-of-memory HRESULT becomes an MFC memory exception. Every other code becomes an
		// OLE exception that carries hr.
		if (hr == unchecked((int)0x8007000E))
		{
			AfxThrowMemoryException();
		}
		else
		{
			AfxThrowOleException(hr);
		}
	}

	internal unsafe static sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		// A zero count returns the destination without calling memcpy, so null pointers are
		// allowed when nothing is copied. MoveChars follows the same rule but uses memmove, which
		// handles overlapping ranges.
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			result = (sbyte*)memcpy(_First1, _First2, _Count);
		}
		return result;
	}

	internal unsafe static sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			result = (sbyte*)memmove(_First1, _First2, _Count);
		}
		return result;
	}

	internal unsafe static void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*(_Left) = *(_Right);
	}

	/// <summary>
	/// Returns null for a zero count. When count times size would pass 2^32-1,
	/// ReportAllocationSizeOverflow is called before the multiply can wrap.
	/// </summary>
	internal unsafe static void* AllocateBytes(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		void* p = null;
		if (_Count != 0u)
		{
			if (uint.MaxValue / _Sz < _Count)
			{
				ReportAllocationSizeOverflow();
			}
			uint size = _Count * _Sz;
			// Blocks of 4096 bytes or more get 32-byte alignment. Smaller blocks, or calls that do
			// not ask for alignment, use plain new.
			if (_Try_aligned_allocation && 4096u <= size)
			{
				uint paddedSize = size + 35u;
				// If adding 35 wraps past 2^32-1 the sum comes out no larger than size, and that is
				// treated as a size overflow.
				if (paddedSize <= size)
				{
					ReportAllocationSizeOverflow();
				}
				uint rawBlock = (uint)@new(paddedSize);
				if (rawBlock == 0u)
				{
					_invalid_parameter_noinfo_noreturn();
				}
				// Adding 35 and clearing the low five bits rounds down to a multiple of 32 that is
				// at least 4 bytes past the raw block. For example, raw 0x1000 gives p = 0x1020.
				p = (void*)((rawBlock + 35u) & 4294967264u);
				*(int*)((byte*)p - 4) = (int)rawBlock;
			}
			else
			{
				p = @new(size);
				if (p == null)
				{
					_invalid_parameter_noinfo_noreturn();
				}
			}
		}
		return p;
	}

	internal unsafe static void AboutBoxDoDataExchange(CAboutBoxDlg *h, CDataExchange* pDX)
	{
		// Binds the three CString members at offsets 168, 172 and 176 to the dialog's text
		// controls, in whichever direction pDX runs.
		DDX_Text(pDX, 380, (ATL.CStringT*)((byte*)h + 168));
		DDX_Text(pDX, 381, (ATL.CStringT*)((byte*)h + 172));
		DDX_Text(pDX, 271, (ATL.CStringT*)((byte*)h + 176));
	}

	internal unsafe static AFX_MSGMAP* AboutBoxGetMessageMap(CAboutBoxDlg* h)
	{
		return CAboutBoxDlg__GetThisMessageMap();
	}

	internal unsafe static void StringDestroy(std.basic_string* h)
	{
		// Resets the string while passing true, so its storage is released as the string is
		// destroyed.
		basic_string__Reset(h, true, 0u);
	}

	[SpecialName]
	internal unsafe static std.basic_string* StringCopyConstruct(std.basic_string* h, std.basic_string* _Right)
	{
		*(int*)((byte*)h + 16) = 0;
		*(int*)((byte*)h + 20) = 0;
		basic_string__Reset(h, false, 0u);
		// Assigns the whole of _Right: offset 0 with a count of npos.
		basic_string__Assign(h, _Right, 0u, npos);
		return h;
	}

	internal unsafe static std.allocator* AllocatorSelectOnCopy(std.allocator* h, std.allocator* n, std._Nil _Tag)
	{
		return n;
	}

	internal unsafe static uint* GetStringSize(std._String_alloc* h)
	{
		return (uint*)((byte*)h + 16);
	}

	internal unsafe static std.allocator* GetAllocator(std._String_alloc* h)
	{
		return (std.allocator*)h;
	}

	internal unsafe static std.allocator* GetAllocatorConst(std._String_alloc* h)
	{
		return (std.allocator*)h;
	}

	internal unsafe static std.allocator* GetCharAllocator(std._Compressed_pair* h)
	{
		return (std.allocator*)h;
	}

	internal unsafe static std.allocator* GetCharAllocatorConst(std._Compressed_pair* h)
	{
		return (std.allocator*)h;
	}

	internal unsafe static std._Rebound_allocator* AllocatorCopy(std._Rebound_allocator* h, std._Rebound_allocator* _Al)
	{
		return h;
	}

	internal unsafe static void AllocatorDeallocate(std.allocator* h, sbyte* _Ptr, uint _Count)
	{
		DeallocateBytes(_Ptr, _Count, 1u);
	}

	internal unsafe static uint* GetStringCapacity(std._String_alloc* h)
	{
		return (uint*)((byte*)h + 20);
	}

	internal unsafe static uint* GetStringSizeConst(std._String_alloc* h)
	{
		return (uint*)((byte*)h + 16);
	}

	internal unsafe static std._String_val._Bxty* GetStringBuffer(std._String_alloc* h)
	{
		return (std._String_val._Bxty*)h;
	}

	internal unsafe static std._String_val* GetStringData(std._String_alloc* h)
	{
		return (std._String_val*)h;
	}

	internal unsafe static std._String_val* GetStringDataConst(std._String_alloc* h)
	{
		return (std._String_val*)h;
	}

	internal unsafe static uint StringClampSuffixSize(std.basic_string* h, uint _Off, uint _Size)
	{
		uint result;
		// The requested count is clamped to the characters left after _Off. With size 10 and _Off
		// 4, asking for 8 gives 6 and asking for 3 gives 3. If _Off is larger than the size, the
		// unsigned subtraction wraps to a large value and _Size comes back unchanged.
		uint remaining = (uint)*(int*)((byte*)h + 16) - _Off;
		if (_Size <= remaining)
		{
			result = _Size;
		}
		else
		{
			result = remaining;
		}
		return result;
	}

	internal unsafe static std._String_val* GetCharStringData(std._Compressed_pair* h)
	{
		return (std._String_val*)h;
	}

	internal unsafe static std._String_val* GetCharStringDataConst(std._Compressed_pair* h)
	{
		return (std._String_val*)h;
	}

	internal unsafe static uint StringMaxSize(std.basic_string* h)
	{
		// The ≤1 branch is never taken for uint.MaxValue, so the result is always 2^32-2.
		uint result = uint.MaxValue;
		if (result <= 1u)
		{
			result = 1u;
		}
		else
		{
			result--;
		}
		return result;
	}

	[SpecialName]
	internal unsafe static std.jt* CopyTrivialProxy(std.jt* h, std.jt* _Rhs)
	{
		return h;
	}

	internal unsafe static void ReboundAllocatorDeallocate(std._Rebound_allocator* h, sbyte* _Ptr, uint _Count)
	{
		DeallocateBytes(_Ptr, _Count, 1u);
	}

	[SpecialName]
	internal unsafe static std._Rebound_allocator* ReboundAllocatorCopy(std._Rebound_allocator* h, std._Rebound_allocator* _Rhs)
	{
		return h;
	}

	internal unsafe static uint AllocatorMaxSize(std.allocator* h, std._Nil _Tag)
	{
		return uint.MaxValue;
	}

	internal unsafe static sbyte* AllocatorAllocate(std.allocator* h, uint _Count)
	{
		// Requests element size 1 with alignment allowed, so strings of 4096 bytes or more come
		// from the aligned path of AllocateBytes.
		return (sbyte*)AllocateBytes(_Count, 1u, true);
	}

	internal unsafe static uint ReboundAllocatorMaxSizeStatic(std._Rebound_allocator* _Al)
	{
		return uint.MaxValue;
	}

	internal unsafe static sbyte* ReboundAllocatorAllocate(std._Rebound_allocator* h, uint _Count)
	{
		return (sbyte*)AllocateBytes(_Count, 1u, true);
	}

	internal unsafe static uint ReboundAllocatorMaxSize(std._Rebound_allocator* h)
	{
		return uint.MaxValue;
	}

	internal unsafe static std.allocator* MoveAllocator(std.allocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._String_alloc* StringValConstruct(std._String_alloc* h, std.allocator* _Al)
	{
		*(int*)((byte*)h + 16) = 0;
		*(int*)((byte*)h + 20) = 0;
		return h;
	}

	internal unsafe static std.allocator* AllocatorConvert(std.allocator* h, std._Rebound_allocator* _Right)
	{
		return h;
	}

	internal unsafe static void AllocatorDestroy(std.allocator* h, sbyte** _Ptr)
	{
	}

	internal unsafe static sbyte* ForwardChars(sbyte* _Val)
	{
		return _Val;
	}

	internal unsafe static void AllocatorConstruct(std.allocator* h, sbyte** _Ptr, sbyte** _Val)
	{
		// Writes the value only when a target slot is given. A null slot is skipped and nothing is
		// stored.
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static std._String_val* BxtyConstruct(std._String_val* h)
	{
		*(int*)((byte*)h + 16) = 0;
		*(int*)((byte*)h + 20) = 0;
		return h;
	}

	internal unsafe static std.allocator* ForwardAllocator(std.allocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._Compressed_pair* CharStringValConstruct(std._Compressed_pair* h, std._One_then_variadic_args_t __unnamed000, std.allocator* _Val1)
	{
		*(int*)((byte*)h + 16) = 0;
		*(int*)((byte*)h + 20) = 0;
		return h;
	}

	internal unsafe static std._Rebound_allocator* ForwardReboundAllocator(std._Rebound_allocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ReboundAllocatorDestroyStatic(std._Rebound_allocator* _Al, sbyte** _Ptr)
	{
	}

	internal unsafe static sbyte* UnfancyPointer(sbyte* _Val, std.an __unnamed001)
	{
		return _Val;
	}

	internal unsafe static sbyte** ForwardPointer(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ReboundAllocatorConstructStatic(std._Rebound_allocator* _Al, sbyte** _Ptr, sbyte** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static std.allocator* AllocatorRebind(std.allocator* h, std.allocator* _Right)
	{
		return h;
	}

	internal unsafe static void ReboundAllocatorDestroy(std._Rebound_allocator* h, sbyte** _Ptr)
	{
	}

	internal unsafe static void ReboundAllocatorConstruct(std._Rebound_allocator* h, sbyte** _Ptr, sbyte** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static int DialogCreate(CDialog *h, uint nIDTemplate, CWnd *pParentWnd)
	{
		// The template ID is cut to 16 bits before it is passed to CDialog::Create.
		return CDialog__Create(h, (ushort)nIDTemplate, pParentWnd);
	}

	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		// Placement form: stores nothing and returns the given address unchanged.
		return _Where;
	}

	internal unsafe static CMethodEditDlg* GetParentDialog(CAnalogOutPage* h)
	{
		// The owning method-edit dialog pointer is read from offset 192 of the page. On that
		// dialog, offset 1076 holds the method and 1080 holds its state.
		return (CMethodEditDlg*)*(int*)((byte*)h + 192);
	}

	internal unsafe static W2475XmlMethod* GetMethod(CMethodEditDlg* h)
	{
		return (W2475XmlMethod*)*(int*)((byte*)h + 1076);
	}

	internal unsafe static int GetMethodState(CMethodEditDlg* h)
	{
		return *(int*)((byte*)h + 1080);
	}

	internal unsafe static int IsMethodUnset(CMethodEditDlg* h)
	{
		int result;
		// Returns 1 when the field at offset 892 of the dialog is zero, otherwise 0.
		if (*(int*)((byte*)h + 892) == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static void AnalogOutDoDataExchange(CAnalogOutPage *h, CDataExchange* pDX)
	{
		// Two parallel groups are bound. Values for IDs 387, 331, 333, 337, 339 and 341 sit at
		// offsets 904 to 924, and their control wrappers run from 952 in 128-byte steps. The same
		// is true for IDs 388, 332, 334, 338, 340 and 342, with values at 928 to 948 and controls
		// from 1720.
		DDX_Control(pDX, 329, (CWnd*)((byte*)h + 240));
		DDX_Control(pDX, 384, (CWnd*)((byte*)h + 520));
		DDX_Control(pDX, 385, (CWnd*)((byte*)h + 648));
		DDX_Control(pDX, 386, (CWnd*)((byte*)h + 776));
		DDX_CBIndex(pDX, 387, (int*)((byte*)h + 904));
		DDX_TalrelorXmlInt(pDX, 331, (int*)((byte*)h + 0x38C));
		DDX_CBIndex(pDX, 333, (int*)((byte*)h + 0x390));
		DDX_TalrelorXmlInt(pDX, 337, (int*)((byte*)h + 916));
		DDX_Check(pDX, 339, (int*)((byte*)h + 920));
		DDX_Text(pDX, 341, (ATL.CStringT*)((byte*)h + 924));
		DDX_Control(pDX, 387, (CWnd*)((byte*)h + 952));
		DDX_Control(pDX, 331, (CWnd*)((byte*)h + 1080));
		DDX_Control(pDX, 333, (CWnd*)((byte*)h + 1208));
		DDX_Control(pDX, 337, (CWnd*)((byte*)h + 1336));
		DDX_Control(pDX, 339, (CWnd*)((byte*)h + 1464));
		DDX_Control(pDX, 341, (CWnd*)((byte*)h + 1592));
		DDX_CBIndex(pDX, 388, (int*)((byte*)h + 932));
		DDX_TalrelorXmlInt(pDX, 332, (int*)((byte*)h + 928));
		DDX_CBIndex(pDX, 334, (int*)((byte*)h + 936));
		DDX_TalrelorXmlInt(pDX, 338, (int*)((byte*)h + 940));
		DDX_Check(pDX, 340, (int*)((byte*)h + 944));
		DDX_Text(pDX, 342, (ATL.CStringT*)((byte*)h + 948));
		DDX_Control(pDX, 388, (CWnd*)((byte*)h + 1720));
		DDX_Control(pDX, 332, (CWnd*)((byte*)h + 1848));
		DDX_Control(pDX, 334, (CWnd*)((byte*)h + 1976));
		DDX_Control(pDX, 338, (CWnd*)((byte*)h + 2104));
		DDX_Control(pDX, 340, (CWnd*)((byte*)h + 2232));
		DDX_Control(pDX, 342, (CWnd*)((byte*)h + 2360));
		// Five more controls follow the two groups. They have no bound value, only a control
		// wrapper, continuing the 128-byte spacing up to offset 3000.
		DDX_Control(pDX, 487, (CWnd*)((byte*)h + 2488));
		DDX_Control(pDX, 247, (CWnd*)((byte*)h + 2616));
		DDX_Control(pDX, 488, (CWnd*)((byte*)h + 2744));
		DDX_Control(pDX, 489, (CWnd*)((byte*)h + 2872));
		DDX_Control(pDX, 391, (CWnd*)((byte*)h + 3000));
	}

	internal unsafe static AFX_MSGMAP* AnalogOutGetMessageMap(CAnalogOutPage* h)
	{
		return CAnalogOutPage__GetThisMessageMap();
	}

	internal unsafe static void AnalogOutSaveControls(CAnalogOutPage *h)
	{
		// Both save helpers call dhc on the page with 1 and ignore its result.
		dhc((CWnd*)h, 1);
	}

	internal unsafe static void AnalogOutSaveControls2(CAnalogOutPage *h)
	{
		dhc((CWnd*)h, 1);
	}

	internal unsafe static void AnalogOutEmptyHandler(CAnalogOutPage* h)
	{
	}

	internal unsafe static HelpKeyword* FindHelpKeyword(HelpKeywordTable* h, sbyte* key)
	{
		// The table starts with a count, followed by that many keyword pointers from offset 4.
		// Each keyword's string sits at offset 4 inside it. The search is linear, the first match
		// wins, and null means no match.
		for (int i = 0; i < *(int*)h; i++)
		{
			HelpKeyword* keyword = (HelpKeyword*)*(int*)((byte*)h + 4 + i * 4);
			if (CStringT__Compare((ATL.CStringT*)((byte*)keyword + 4), key) == 0)
			{
				return keyword;
			}
		}
		return null;
	}

	internal unsafe static int ComboSetCurSel(CComboBox* h, int nSelect)
	{
		// The combo's window handle is read from offset 32, and these helpers send their message
		// to that handle. ComboGetCount and ComboSetCurSel return whatever SendMessageA returns.
		HWND__* hWnd = (HWND__*)*(int*)((byte*)h + 32);
		return SendMessageA(hWnd, 334u, (uint)nSelect, 0);
	}

	internal unsafe static int ComboAddString(CComboBox* h, sbyte* lpszString)
	{
		HWND__* hWnd = (HWND__*)*(int*)((byte*)h + 32);
		return SendMessageA(hWnd, 323u, 0u, lpszString);
	}

	internal unsafe static void ComboResetContent(CComboBox* h)
	{
		HWND__* hWnd = (HWND__*)*(int*)((byte*)h + 32);
		SendMessageA(hWnd, 331u, 0u, 0);
	}

	internal unsafe static int ComboGetCount(CComboBox* h)
	{
		HWND__* hWnd = (HWND__*)*(int*)((byte*)h + 32);
		return SendMessageA(hWnd, 326u, 0u, 0);
	}

	internal unsafe static HICON__* ButtonSetIcon(CButton* h, HICON__* hIcon)
	{
		HWND__* hWnd = (HWND__*)*(int*)((byte*)h + 32);
		// Sends 1 as wParam and returns the handle that SendMessageA gives back, cast to an icon
		// handle.
		return (HICON__*)SendMessageA(hWnd, 247u, 1u, hIcon);
	}

	internal unsafe static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageA(hWnd, Msg, wParam, lParam);
	}

	internal unsafe static void GXInit(sbyte* pszLang, sbyte* pszPath)
	{
		// This overload supplies a fixed first argument to the three-argument GXInit and passes
		// the language and path through.
		GXInit(3584u, pszLang, pszPath);
	}

	internal unsafe static void AppDestroy(CAcquityFLREditMgrApp* h)
	{
		CWinApp__Destroy((CWinApp*)h);
	}

	internal unsafe static void OleModuleDestroy(COleControlModule* h)
	{
		CWinApp__Destroy((CWinApp*)h);
	}

	internal unsafe static int AppExitInstance(CAcquityFLREditMgrApp* h)
	{
		// The grid library is shut down before the loaded library is freed and before the base
		// module's exit runs. The base result becomes the exit code.
		GXForceTerminate();
		if (g_hLoadedLibrary != null)
		{
			AfxFreeLibrary(g_hLoadedLibrary);
		}
		return COleControlModule__ExitInstance((COleControlModule*)h);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringNotEquals(ATL.CStringT* str1, sbyte* psz2)
	{
		bool result;
		if (CStringT__Compare(str1, psz2) != 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static uint WinAppGetRecoveryPingInterval(CWinApp* h)
	{
		return 5000u;
	}

	internal unsafe static void* WinAppGetRecoveryParameter(CWinApp* h)
	{
		return null;
	}

	internal unsafe static uint WinAppGetRestartFlags(CWinApp* h)
	{
		return 0u;
	}

	internal unsafe static int WinAppRestoreAutosavedFilesAtRestart(CWinApp* h)
	{
		// Each restart or recovery query masks one bit of the flags at offset 172 and returns the
		// masked value, not 1. With the flags at 0x24, this method returns 32, and
		// SupportsAutosaveAtRestart returns 4.
		return *(int*)((byte*)h + 172) & 32;
	}

	internal unsafe static int WinAppReopenPreviousFilesAtRestart(CWinApp* h)
	{
		return *(int*)((byte*)h + 172) & 16;
	}

	internal unsafe static int WinAppSupportsAutosaveAtInterval(CWinApp* h)
	{
		return *(int*)((byte*)h + 172) & 8;
	}

	internal unsafe static int WinAppSupportsAutosaveAtRestart(CWinApp* h)
	{
		return *(int*)((byte*)h + 172) & 4;
	}

	internal unsafe static int WinAppSupportsApplicationRecovery(CWinApp* h)
	{
		return *(int*)((byte*)h + 172) & 2;
	}

	internal unsafe static int WinAppSupportsRestartManager(CWinApp* h)
	{
		return *(int*)((byte*)h + 172) & 1;
	}

	internal unsafe static void AfxSetResourceHandle(HINSTANCE__* hInstResource)
	{
		*(int*)((byte*)AfxGetModuleState() + 12) = (int)hInstResource;
	}

	internal unsafe static ATL._ATL_MODULE70* AtlModule70Construct(ATL._ATL_MODULE70* h)
	{
		ATL.CComCriticalSection* ptr = (ATL.CComCriticalSection*)((byte*)h + 12);
		// Clears the 24-byte critical section that sits at offset 12 of the module record. The
		// section is not initialised here.
		memset(ptr, 0, 24u);
		return h;
	}

	internal static void AtlEmptyHandler()
	{
	}

	internal unsafe static ATL.mn* AtlComModuleConstruct(ATL.mn* h)
	{
		ATL__CAtlModule__CAtlModule((ATL.CAtlModule*)h);
		return h;
	}

	internal unsafe static void AtlModule70Destroy(ATL._ATL_MODULE70* h)
	{
	}

	internal unsafe static int AtlModuleGetLockCount(ATL.CAtlModule *h)
	{
		return *(int*)((byte*)h + 8);
	}

	internal unsafe static int ComModuleUpdateRegistryFromResource(ATL.CComModule* h, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		// Returns a fixed negative HRESULT and does not touch the registry. The string-resource
		// overload below does the same. Only ComModuleUpdateRegistry forwards to the CAtlModule
		// implementation.
		return -2147467259;
	}

	internal unsafe static int ComModuleUpdateRegistryFromResource(ATL.CComModule* h, sbyte* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal unsafe static int ComModuleUpdateRegistry(ATL.CComModule* h, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return ATL__CAtlModule__UpdateRegistryFromResource((ATL.CAtlModule*)h, nResID, bRegister, pMapEntries);
	}

	internal unsafe static IUnknown* ForwardUnknown(IUnknown* h)
	{
		return h;
	}

	internal unsafe static IRegistrarBase* ForwardRegistrar(IRegistrarBase* h)
	{
		return h;
	}

	internal unsafe static ATL.CGuidVector* GuidVectorConstruct(ATL.CGuidVector* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal unsafe static ATL.CExpansionVector* ExpansionVectorConstruct(ATL.CExpansionVector* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal unsafe static ATL.CComCriticalSection* CriticalSectionConstruct(ATL.CComCriticalSection* h)
	{
		// Zeroes the critical-section object's 24 bytes. This does not initialise it for use.
		memset(h, 0, 24u);
		return h;
	}

	/// <summary>
	/// Always reports E_NOTIMPL, and the output pointer is never written.
	/// </summary>
	internal unsafe static int RegObjectQueryInterface(ATL.CRegObject* h, _GUID* riid, void** ppvObject)
	{
		return -2147467263;
	}

	internal unsafe static uint RegObjectAddRef(ATL.CRegObject* h)
	{
		// Always returns 1. No reference count is kept, so there is nothing to release.
		return 1u;
	}
}
