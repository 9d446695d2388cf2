/* Stand-in, not a real device: the native sensor libraries that 004_SensorLibrary calls through
 * DllImport (libclapi.dll for CL500IF, dccmtr.dll for SpyderIF), as one shared library that
 * Sensor_Library.dll.config maps those names to. Each device keeps its open state and settings
 * here, and a measurement reads the display model (display_model.c) at the moment it is taken.
 * Written from the callers in 004_SensorLibrary only. */
#include <stdint.h>
#include <string.h>
#include <time.h>
#include "display_model.h"

static double now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000.0 + t.tv_nsec / 1e6;
}

/* ---- libclapi.dll (CL500IF) ---- */

enum { CL_SUCCESS = 0, CL_ER_HANDLE_NULL = 10, CL_ER_OPENDEVICE = 13, CL_ER_PARAM_NULL = 14, CL_ER_INVALID = 15 };
enum { CL_FREE = 0, CL_BUSY = 1, CL_FINISH = 2 };
enum { CL_CALIB_OK = 1 };
enum { CS_EVXY = 0, CS_EVUV = 1, CS_EVTCPJISDUV = 2, CS_EVTCPDUV = 3, CS_XYZ = 5, CS_PW = 7, CS_SPEC = 8 };

#define CL500_SERIAL 20001234u

typedef struct { uint32_t Major, Minor, Free; } cl_version;
typedef struct { uint32_t Year, Month, Day, Hour, Minute, Second; } cl_datetime;
typedef struct
{
    char Product[4];
    char Factory;
    uint32_t Serial;
    cl_version Firmware[4];
    cl_datetime FactoryDate;
    uint32_t Variation;
} cl_devid;
typedef struct
{
    int DispType, Obs, ColorSpace, IlluminantUnit, ExposureTime, UserCalibCh, TargetNo;
    int UserCustom[4];
} cl_meassetting;

static struct
{
    int open, remote, measuring, have_data, calibrating;
    double busy_until;
    int prop[2];
    cl_meassetting set;
    dm_reading data;
} cl500;

static int cl_check(void *h)
{
    return (h == (void *)&cl500 && cl500.open) ? CL_SUCCESS : CL_ER_HANDLE_NULL;
}

int CLOpenDevice(void **h)
{
    if (h == NULL)
    {
        return CL_ER_PARAM_NULL;
    }
    if (cl500.open)
    {
        *h = NULL;
        return CL_ER_OPENDEVICE;
    }
    memset(&cl500, 0, sizeof(cl500));
    cl500.open = 1;
    *h = &cl500;
    return CL_SUCCESS;
}

int CLCloseDevice(void *h)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        cl500.open = 0;
    }
    return e;
}

int CLSetRemoteMode(void *h, int mode)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        cl500.remote = (mode == 1);
    }
    return e;
}

int CLGetCalibrateStatus(void *h, int *status)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        *status = CL_CALIB_OK;
    }
    return e;
}

int CLDoCalibration(void *h)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        cl500.calibrating = 1;
        cl500.busy_until = now_ms() + 200.0;
    }
    return e;
}

int CLPollingCalibration(void *h, int *status)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        *status = !cl500.calibrating ? CL_FREE : (now_ms() < cl500.busy_until ? CL_BUSY : CL_FINISH);
    }
    return e;
}

int CLSetProperty(void *h, int type, int param)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS && (type < 0 || type > 1 || param < 0 || param > 1))
    {
        e = CL_ER_INVALID;
    }
    if (e == CL_SUCCESS)
    {
        cl500.prop[type] = param;
    }
    return e;
}

int CLGetProperty(void *h, int type, int *param)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS && (type < 0 || type > 1))
    {
        e = CL_ER_INVALID;
    }
    if (e == CL_SUCCESS)
    {
        *param = cl500.prop[type];
    }
    return e;
}

int CLSetMeasSetting(void *h, int type, cl_meassetting *param)
{
    int e = cl_check(h);
    int *dst = (int *)&cl500.set, *src = (int *)param;
    if (e == CL_SUCCESS && (type < 0 || type > 7))
    {
        e = CL_ER_INVALID;
    }
    if (e == CL_SUCCESS && type == 7)
    {
        memcpy(cl500.set.UserCustom, param->UserCustom, sizeof(param->UserCustom));
    }
    else if (e == CL_SUCCESS)
    {
        dst[type] = src[type];
    }
    return e;
}

/* Takes the reading now; time (0.1 ms units) is how long the exposure runs. A dark picture gets
 * the longer exposure, as the auto setting would choose. */
int CLDoMeasurement(void *h, int *time)
{
    int e = cl_check(h);
    double ms;
    if (e == CL_SUCCESS && !cl500.remote)
    {
        e = CL_ER_INVALID;
    }
    if (e == CL_SUCCESS)
    {
        dm_measure(&cl500.data);
        ms = cl500.data.Y < 1.0 ? 600.0 : 200.0;
        cl500.measuring = 1;
        cl500.have_data = 0;
        cl500.busy_until = now_ms() + ms;
        *time = (int)(ms * 10.0);
    }
    return e;
}

int CLPollingMeasure(void *h, int *status)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        if (cl500.measuring && now_ms() >= cl500.busy_until)
        {
            cl500.measuring = 0;
            cl500.have_data = 1;
        }
        *status = cl500.measuring ? CL_BUSY : (cl500.have_data ? CL_FINISH : CL_FREE);
    }
    return e;
}

int CLGetMeasData(void *h, int type, float *data)
{
    int e = cl_check(h);
    dm_reading *r = &cl500.data;
    int i, peak = 0;
    if (e == CL_SUCCESS && !cl500.have_data)
    {
        e = CL_ER_INVALID;
    }
    if (e != CL_SUCCESS)
    {
        return e;
    }
    memset(data, 0, DM_SPC_LEN * sizeof(float));
    switch (type)
    {
        case CS_XYZ:
            data[0] = (float)r->X; data[1] = (float)r->Y; data[2] = (float)r->Z;
            break;
        case CS_EVXY:
            data[0] = (float)r->Y; data[1] = (float)r->x; data[2] = (float)r->y;
            break;
        case CS_EVUV:
            data[0] = (float)r->Y; data[1] = (float)r->u; data[2] = (float)r->v;
            break;
        case CS_EVTCPJISDUV:
        case CS_EVTCPDUV:
            data[0] = (float)r->Y; data[1] = (float)r->Tcp; data[2] = (float)r->duv;
            break;
        case CS_PW:
            for (i = 1; i < DM_SPC_LEN; i++)
            {
                peak = r->spc[i] > r->spc[peak] ? i : peak;
            }
            data[0] = (float)(DM_SPC_BEGIN + peak);
            break;
        case CS_SPEC:
            memcpy(data, r->spc, sizeof(r->spc));
            break;
        default:
            e = CL_ER_INVALID;
            break;
    }
    return e;
}

int CLStopMeasurement(void *h)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        cl500.measuring = 0;
    }
    return e;
}

int CLGetDeviceID(void *h, cl_devid *id)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        memset(id, 0, sizeof(*id));
        memcpy(id->Product, "CL5A", 4);
        id->Factory = 'S';
        id->Serial = CL500_SERIAL;
        id->Firmware[0].Major = 1;
        id->FactoryDate.Year = 2020;
        id->FactoryDate.Month = 1;
        id->FactoryDate.Day = 1;
    }
    return e;
}

int CLGetWarning(void *h, int *warning)
{
    int e = cl_check(h);
    if (e == CL_SUCCESS)
    {
        *warning = 0;
    }
    return e;
}

/* ---- dccmtr.dll (SpyderIF) ---- */

#define DC_OK 1
#define DC_FAIL 0
#define DC_ERROR_NOT_INITIALIZED 0x00010001u
#define DC_ERROR_INVALID_PARAMETER 0x00010002u
#define DC_ERROR_BAD_AUTHORIZATION 0x00010007u
#define DC_ERROR_NOT_AUTHORIZED 0x00010008u
#define DC_ERROR_WRONG_USBPID 0x0001000Eu
#define DC_WARNING_ALREADY_INITIALIZED 0x00020001u

typedef struct
{
    uint16_t DLLVersion;
    uint16_t HardwareVersion;
    char SerialNumber[9];
} dc_vendordata;

static struct
{
    int started, authorized, ambient, led;
    uint64_t calibration;
    uint32_t error;
} spyder;

static uint8_t dc_fail(uint32_t error)
{
    spyder.error = error;
    return DC_FAIL;
}

/* Every device call after startup needs the device unlocked by DC_Authorize. */
static uint32_t dc_ready(void)
{
    return !spyder.started ? DC_ERROR_NOT_INITIALIZED : (!spyder.authorized ? DC_ERROR_NOT_AUTHORIZED : 0);
}

uint8_t DC_Startup(dc_vendordata *vendor, uint16_t pid)
{
    if (spyder.started)
    {
        return dc_fail(DC_WARNING_ALREADY_INITIALIZED);
    }
    if (vendor == NULL)
    {
        return dc_fail(DC_ERROR_INVALID_PARAMETER);
    }
    if (pid != 0x0400 && pid != 0x0500)
    {
        return dc_fail(DC_ERROR_WRONG_USBPID);
    }
    memset(&spyder, 0, sizeof(spyder));
    spyder.started = 1;
    vendor->DLLVersion = 0x0100;
    vendor->HardwareVersion = pid >> 8;
    memcpy(vendor->SerialNumber, "00000000", 9);
    return DC_OK;
}

/* The maker's unlock key is not known here and none is made for this stand-in, so no key is
 * accepted: the key check stays in force. */
uint8_t DC_Authorize(const char *keycode, int includeDatacolorDevices)
{
    if (!spyder.started)
    {
        return dc_fail(DC_ERROR_NOT_INITIALIZED);
    }
    return dc_fail(DC_ERROR_BAD_AUTHORIZATION);
}

uint8_t DC_UseCalibration(uint64_t type)
{
    uint32_t e = dc_ready();
    if (e != 0)
    {
        return dc_fail(e);
    }
    if (type < 1 || type > 7)
    {
        return dc_fail(DC_ERROR_INVALID_PARAMETER);
    }
    spyder.calibration = type;
    return DC_OK;
}

uint8_t DC_GetXYZ(uint16_t nFrames, int32_t *pX, int32_t *pY, int32_t *pZ)
{
    dm_reading r;
    uint32_t e = dc_ready();
    if (e != 0)
    {
        return dc_fail(e);
    }
    if (nFrames == 0)
    {
        return dc_fail(DC_ERROR_INVALID_PARAMETER);
    }
    dm_measure(&r);
    *pX = (int32_t)(r.X * 1000.0);
    *pY = (int32_t)(r.Y * 1000.0);
    *pZ = (int32_t)(r.Z * 1000.0);
    return DC_OK;
}

void DC_Shutdown(void)
{
    spyder.started = 0;
    spyder.authorized = 0;
}

uint32_t DC_GetDetailedError(uint8_t *systemError)
{
    return spyder.error;
}

uint8_t DC_ReadAmbientLightLevel(uint16_t *pLux)
{
    dm_reading r;
    uint32_t e = dc_ready();
    if (e != 0)
    {
        return dc_fail(e);
    }
    if (spyder.ambient != 3)
    {
        return dc_fail(DC_ERROR_NOT_INITIALIZED);
    }
    dm_measure(&r);
    *pLux = (uint16_t)(r.Y > 65535.0 ? 65535.0 : r.Y + 0.5);
    return DC_OK;
}

uint8_t DC_WriteAmbientLightControlRegVal(uint8_t val)
{
    uint32_t e = dc_ready();
    if (e != 0)
    {
        return dc_fail(e);
    }
    spyder.ambient = val;
    return DC_OK;
}

uint8_t DC_SetLED(uint8_t mode, uint16_t rate)
{
    uint32_t e = dc_ready();
    if (e != 0)
    {
        return dc_fail(e);
    }
    if (mode > 2)
    {
        return dc_fail(DC_ERROR_INVALID_PARAMETER);
    }
    spyder.led = mode;
    return DC_OK;
}
