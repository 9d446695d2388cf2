/* Stand-in, not a real device: the native sensor libraries that Sensor_Library calls through
 * DllImport (libclapi.dll for CL500IF, dccmtr.dll for SpyderIF, i1d3SDK.dll for i1d3IF, i1Pro.dll
 * for i1ProIF, MunkiSDK.dll for colormunkiIF), as one shared library that
 * Sensor_Library.dll.config maps those names to. Each device keeps its open state and settings
 * here, and a measurement reads the display model (display_model.c) at the moment it is taken.
 * Written from the callers in Sensor_Library only. */
#include <stdint.h>
#include <string.h>
#include <stdio.h>
#include <time.h>
#include <unistd.h>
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

/* ---- i1d3SDK.dll (i1d3IF), i1Pro.dll (i1ProIF), MunkiSDK.dll (colormunkiIF) ---- */

/* the stand-in's own return codes for these three */
enum { SD_OK = 0, SD_NOT_INITIALIZED = 1, SD_BAD_HANDLE = 2, SD_NOT_OPEN = 3, SD_NO_FILE = 4,
       SD_BAD_PARAM = 5, SD_NO_DATA = 6, SD_NOT_CALIBRATED = 7 };

typedef struct
{
    int init, open, calibrated, have_data;
    double seconds;
    dm_reading data;
} sd_device;

static sd_device i1d3, i1pro, munki;

static int sd_check(sd_device *d, void *h)
{
    return !d->init ? SD_NOT_INITIALIZED : (h != (void *)d ? SD_BAD_HANDLE : (!d->open ? SD_NOT_OPEN : SD_OK));
}

static int sd_init(sd_device *d)
{
    memset(d, 0, sizeof(*d));
    d->init = 1;
    return SD_OK;
}

static int sd_handle(sd_device *d, void **h)
{
    if (!d->init)
    {
        return SD_NOT_INITIALIZED;
    }
    *h = d;
    return SD_OK;
}

static int sd_open(sd_device *d, void *h)
{
    if (!d->init)
    {
        return SD_NOT_INITIALIZED;
    }
    if (h != (void *)d)
    {
        return SD_BAD_HANDLE;
    }
    d->open = 1;
    return SD_OK;
}

static int sd_calibrate(sd_device *d, void *h)
{
    int e = sd_check(d, h);
    if (e == SD_OK)
    {
        d->calibrated = 1;
    }
    return e;
}

static int sd_trigger(sd_device *d, void *h)
{
    int e = sd_check(d, h);
    if (e == SD_OK && !d->calibrated)
    {
        e = SD_NOT_CALIBRATED;
    }
    if (e == SD_OK)
    {
        dm_measure(&d->data);
        d->have_data = 1;
    }
    return e;
}

/* type 0 gives X, Y, Z in data[0..2], type 1 the spectrum (DM_SPC_LEN values) */
static int sd_data(sd_device *d, void *h, int type, float *data, int length)
{
    int e = sd_check(d, h);
    if (e == SD_OK && (type < 0 || type > 1 || data == NULL || length < (type == 0 ? 3 : DM_SPC_LEN)))
    {
        e = SD_BAD_PARAM;
    }
    if (e == SD_OK && !d->have_data)
    {
        e = SD_NO_DATA;
    }
    if (e == SD_OK && type == 0)
    {
        data[0] = (float)d->data.X;
        data[1] = (float)d->data.Y;
        data[2] = (float)d->data.Z;
    }
    else if (e == SD_OK)
    {
        memcpy(data, d->data.spc, sizeof(d->data.spc));
    }
    return e;
}

static int sd_destroy(sd_device *d)
{
    int e = d->init ? SD_OK : SD_NOT_INITIALIZED;
    memset(d, 0, sizeof(*d));
    return e;
}

int i1d3_Initialize(void) { return sd_init(&i1d3); }
int i1d3_GetDeviceHandle(void **h) { return sd_handle(&i1d3, h); }
int i1d3_DeviceOpen(void *h) { return sd_open(&i1d3, h); }
int i1d3_GetCalibration(void *h) { return sd_calibrate(&i1d3, h); }
int i1d3_Destroy(void) { return sd_destroy(&i1d3); }

/* the file must exist; its contents are not read by the stand-in */
int i1d3_SetCalibrationFile(void *h, const char *path)
{
    int e = sd_check(&i1d3, h);
    if (e == SD_OK && (path == NULL || access(path, R_OK) != 0))
    {
        e = SD_NO_FILE;
    }
    return e;
}

int i1d3_SetMeasurementMode(void *h, int mode)
{
    int e = sd_check(&i1d3, h);
    return (e == SD_OK && mode != 0) ? SD_BAD_PARAM : e;
}

int i1d3_SetMeasurementTime(void *h, double seconds)
{
    int e = sd_check(&i1d3, h);
    if (e == SD_OK && (seconds <= 0.0 || seconds > 10.0))
    {
        e = SD_BAD_PARAM;
    }
    if (e == SD_OK)
    {
        i1d3.seconds = seconds;
    }
    return e;
}

/* integrates for the time set, then gives the reading */
int i1d3_Measure(void *h, double *X, double *Y, double *Z)
{
    int e = sd_check(&i1d3, h);
    if (e == SD_OK && i1d3.seconds <= 0.0)
    {
        e = SD_BAD_PARAM;
    }
    if (e == SD_OK)
    {
        usleep((useconds_t)(i1d3.seconds * 1e6));
        e = sd_trigger(&i1d3, h);
    }
    if (e == SD_OK)
    {
        *X = i1d3.data.X;
        *Y = i1d3.data.Y;
        *Z = i1d3.data.Z;
    }
    return e;
}

int i1Pro_Initialize(void) { return sd_init(&i1pro); }
int i1Pro_GetDeviceHandle(void **h) { return sd_handle(&i1pro, h); }
int i1Pro_DeviceOpen(void *h) { return sd_open(&i1pro, h); }
int i1Pro_Calibrate(void *h) { return sd_calibrate(&i1pro, h); }
int i1Pro_TriggerMeasurement(void *h) { return sd_trigger(&i1pro, h); }
int i1Pro_GetMeasurementData(void *h, int type, float *data, int length) { return sd_data(&i1pro, h, type, data, length); }
int i1Pro_Destroy(void) { return sd_destroy(&i1pro); }

/* The ColorMunki has no handle: Startup opens the one sensor. Its dial stands at the projector
 * position (2). */
int Munki_Startup(void) { sd_init(&munki); return sd_open(&munki, &munki); }
int Munki_Calibrate(void) { return sd_calibrate(&munki, &munki); }
int Munki_TriggerMeasurement(void) { return sd_trigger(&munki, &munki); }
int Munki_GetMeasurementData(int type, float *data, int length) { return sd_data(&munki, &munki, type, data, length); }
int Munki_CloseSensor(void) { return sd_destroy(&munki); }

int Munki_GetSensorPosition(int *position)
{
    int e = sd_check(&munki, &munki);
    if (e == SD_OK)
    {
        *position = 2;
    }
    return e;
}
