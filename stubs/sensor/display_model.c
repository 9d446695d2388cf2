/* Stand-in, not a real device: the fixed display model shared by all sensor stand-ins (see
 * display_model.h). The projector is three primaries with fixed Gaussian spectra and gains, a power-law
 * gamma per channel, a peak white of PEAK_Y and a black level of BLACK of full light per channel.
 * XYZ is the spectrum weighed with an analytic fit of the CIE 1931 2-degree observer; xy, u'v',
 * Tcp and duv are derived from XYZ. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include "display_model.h"

#define PEAK_Y 180.0
#define BLACK 0.002

static const double gamma_c[3] = { 2.30, 2.20, 2.10 };
static const double peak_nm[3] = { 612.0, 545.0, 458.0 };
static const double width_nm[3] = { 12.0, 22.0, 11.0 };
static const double gain_c[3] = { 1.00, 0.78, 1.10 };

static double lobe(double l, double mu, double s1, double s2)
{
    double t = (l - mu) / (l < mu ? s1 : s2);
    return exp(-0.5 * t * t);
}

static void cmf(double l, double *x, double *y, double *z)
{
    *x = 1.056 * lobe(l, 599.8, 37.9, 31.0) + 0.362 * lobe(l, 442.0, 16.0, 26.7) - 0.065 * lobe(l, 501.1, 20.4, 26.2);
    *y = 0.821 * lobe(l, 568.8, 46.9, 40.5) + 0.286 * lobe(l, 530.9, 16.3, 31.1);
    *z = 1.217 * lobe(l, 437.0, 11.8, 36.0) + 0.681 * lobe(l, 459.0, 26.0, 13.8);
}

void dm_pattern(double rgb[3])
{
    const char *path = getenv("PROJECTOR_STUB_PATTERN");
    FILE *f = fopen(path && *path ? path : "/tmp/projector-stub-pattern.txt", "r");
    int i;

    rgb[0] = rgb[1] = rgb[2] = 0.0;
    if (f == NULL)
    {
        return;
    }
    if (fscanf(f, "%lf %lf %lf", &rgb[0], &rgb[1], &rgb[2]) != 3)
    {
        rgb[0] = rgb[1] = rgb[2] = 0.0;
    }
    fclose(f);
    for (i = 0; i < 3; i++)
    {
        rgb[i] = rgb[i] < 0.0 ? 0.0 : (rgb[i] > 1.0 ? 1.0 : rgb[i]);
    }
}

/* Planckian locus in CIE 1960 uv (Krystek's approximation, 1000-15000 K). */
static void planck_uv(double T, double *u, double *v)
{
    *u = (0.860117757 + 1.54118254e-4 * T + 1.28641212e-7 * T * T) / (1.0 + 8.42420235e-4 * T + 7.08145163e-7 * T * T);
    *v = (0.317398726 + 4.22806245e-5 * T + 4.20481691e-8 * T * T) / (1.0 - 2.89741816e-5 * T + 1.61456053e-7 * T * T);
}

static void tcp_duv(double u, double v, double *Tcp, double *duv)
{
    double lo = 1000.0, hi = 15000.0, pu, pv, qu, qv;
    int i;

    /* the nearest locus point, by ternary search over the temperature */
    for (i = 0; i < 100; i++)
    {
        double a = lo + (hi - lo) / 3.0, b = hi - (hi - lo) / 3.0;
        planck_uv(a, &pu, &pv);
        planck_uv(b, &qu, &qv);
        if ((u - pu) * (u - pu) + (v - pv) * (v - pv) < (u - qu) * (u - qu) + (v - qv) * (v - qv))
        {
            hi = b;
        }
        else
        {
            lo = a;
        }
    }
    *Tcp = (lo + hi) / 2.0;
    planck_uv(*Tcp, &pu, &pv);
    *duv = sqrt((u - pu) * (u - pu) + (v - pv) * (v - pv)) * (v > pv ? 1.0 : -1.0);
}

void dm_measure(dm_reading *r)
{
    static double prim[3][3];   /* XYZ of each primary at full level */
    static double scale = 0.0;
    double rgb[3], w[3], s;
    int c, i;

    if (scale == 0.0)
    {
        for (c = 0; c < 3; c++)
        {
            for (i = 0; i < DM_SPC_LEN; i++)
            {
                double x, y, z, p = gain_c[c] * lobe(DM_SPC_BEGIN + i, peak_nm[c], width_nm[c], width_nm[c]);
                cmf(DM_SPC_BEGIN + i, &x, &y, &z);
                prim[c][0] += p * x;
                prim[c][1] += p * y;
                prim[c][2] += p * z;
            }
        }
        scale = PEAK_Y / ((1.0 + BLACK) * (prim[0][1] + prim[1][1] + prim[2][1]));
    }

    dm_pattern(rgb);
    r->X = r->Y = r->Z = 0.0;
    for (c = 0; c < 3; c++)
    {
        w[c] = scale * (BLACK + pow(rgb[c], gamma_c[c]));
        r->X += w[c] * prim[c][0];
        r->Y += w[c] * prim[c][1];
        r->Z += w[c] * prim[c][2];
    }
    for (i = 0; i < DM_SPC_LEN; i++)
    {
        r->spc[i] = 0.0f;
        for (c = 0; c < 3; c++)
        {
            r->spc[i] += (float)(w[c] * gain_c[c] * lobe(DM_SPC_BEGIN + i, peak_nm[c], width_nm[c], width_nm[c]));
        }
    }

    s = r->X + r->Y + r->Z;
    r->x = r->X / s;
    r->y = r->Y / s;
    s = r->X + 15.0 * r->Y + 3.0 * r->Z;
    r->u = 4.0 * r->X / s;
    r->v = 9.0 * r->Y / s;
    tcp_duv(r->u, r->v * 2.0 / 3.0, &r->Tcp, &r->duv);
}
