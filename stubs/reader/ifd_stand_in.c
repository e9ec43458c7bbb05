/*
 * Stand-in for the vendor's USB smart-card readers (ACR1251CL, ACR39U): a pcscd reader
 * driver (IFD handler) with no hardware behind it, so that the PC/SC layer and the tool run
 * against a real pcscd on a machine without the readers.
 *
 * Each reader comes from a reader.conf entry whose DEVICENAME is "<existing path>:<firmware>"
 * and loads its own copy of this driver, as pcscd gives readers of different names one Lun.
 * It answers: no card present; the escape command E0 00 00 18 00 on SCARD_CTL_CODE(3500) with
 * E1 00 00 00 <n> <firmware>; SCARD_ATTR_VENDOR_IFD_VERSION with this driver's version;
 * TAG_IFD_SLOTS_NUMBER with 1. Other commands and tags are not supported.
 */
#include <string.h>
#include <ifdhandler.h>
#include <reader.h>

#define DRIVER_VERSION 0x04030012 /* 4.3.18 */
#define ESCAPE_CONTROL_CODE SCARD_CTL_CODE(3500)

static char firmware[64];

RESPONSECODE IFDHCreateChannelByName(DWORD Lun, LPSTR DeviceName)
{
	const char *colon = strchr(DeviceName, ':');

	(void)Lun;
	strncpy(firmware, colon ? colon + 1 : "", sizeof firmware - 1);
	return IFD_SUCCESS;
}

RESPONSECODE IFDHCreateChannel(DWORD Lun, DWORD Channel)
{
	(void)Lun; (void)Channel;
	return IFD_SUCCESS;
}

RESPONSECODE IFDHCloseChannel(DWORD Lun)
{
	(void)Lun;
	return IFD_SUCCESS;
}

RESPONSECODE IFDHGetCapabilities(DWORD Lun, DWORD Tag, PDWORD Length, PUCHAR Value)
{
	DWORD version = DRIVER_VERSION;
	(void)Lun;

	switch (Tag)
	{
	case TAG_IFD_SLOTS_NUMBER:
		if (*Length < 1)
			return IFD_ERROR_INSUFFICIENT_BUFFER;
		*Length = 1;
		Value[0] = 1;
		return IFD_SUCCESS;
	case SCARD_ATTR_VENDOR_IFD_VERSION:
		if (*Length < 4)
			return IFD_ERROR_INSUFFICIENT_BUFFER;
		*Length = 4;
		for (int i = 0; i < 4; i++)
			Value[i] = (version >> (8 * i)) & 0xFF;
		return IFD_SUCCESS;
	default:
		return IFD_ERROR_TAG;
	}
}

RESPONSECODE IFDHSetCapabilities(DWORD Lun, DWORD Tag, DWORD Length, PUCHAR Value)
{
	(void)Lun; (void)Tag; (void)Length; (void)Value;
	return IFD_ERROR_TAG;
}

RESPONSECODE IFDHSetProtocolParameters(DWORD Lun, DWORD Protocol, UCHAR Flags, UCHAR PTS1,
	UCHAR PTS2, UCHAR PTS3)
{
	(void)Lun; (void)Protocol; (void)Flags; (void)PTS1; (void)PTS2; (void)PTS3;
	return IFD_NOT_SUPPORTED;
}

RESPONSECODE IFDHPowerICC(DWORD Lun, DWORD Action, PUCHAR Atr, PDWORD AtrLength)
{
	(void)Lun; (void)Action; (void)Atr;
	*AtrLength = 0;
	return IFD_ICC_NOT_PRESENT;
}

RESPONSECODE IFDHTransmitToICC(DWORD Lun, SCARD_IO_HEADER SendPci, PUCHAR TxBuffer,
	DWORD TxLength, PUCHAR RxBuffer, PDWORD RxLength, PSCARD_IO_HEADER RecvPci)
{
	(void)Lun; (void)SendPci; (void)TxBuffer; (void)TxLength; (void)RxBuffer; (void)RecvPci;
	*RxLength = 0;
	return IFD_ICC_NOT_PRESENT;
}

RESPONSECODE IFDHICCPresence(DWORD Lun)
{
	(void)Lun;
	return IFD_ICC_NOT_PRESENT;
}

RESPONSECODE IFDHControl(DWORD Lun, DWORD dwControlCode, PUCHAR TxBuffer, DWORD TxLength,
	PUCHAR RxBuffer, DWORD RxLength, LPDWORD pdwBytesReturned)
{
	static const UCHAR getFirmware[] = { 0xE0, 0x00, 0x00, 0x18, 0x00 };
	size_t n = strlen(firmware);

	(void)Lun;
	*pdwBytesReturned = 0;
	if (dwControlCode != ESCAPE_CONTROL_CODE || TxLength != sizeof getFirmware
		|| memcmp(TxBuffer, getFirmware, sizeof getFirmware) != 0)
		return IFD_ERROR_NOT_SUPPORTED;
	if (RxLength < 5 + n)
		return IFD_ERROR_INSUFFICIENT_BUFFER;
	memcpy(RxBuffer, "\xE1\x00\x00\x00", 4);
	RxBuffer[4] = (UCHAR)n;
	memcpy(RxBuffer + 5, firmware, n);
	*pdwBytesReturned = 5 + n;
	return IFD_SUCCESS;
}
