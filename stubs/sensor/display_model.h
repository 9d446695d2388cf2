/* Stand-in, not a real device: the fixed display model shared by all sensor stand-ins.
 * It reads the colour the projector stand-in shows ("r g b", 0.0-1.0, from the file named by
 * PROJECTOR_STUB_PATTERN, default /tmp/projector-stub-pattern.txt) and gives what a sensor in
 * front of that picture would read. */
#ifndef DISPLAY_MODEL_H
#define DISPLAY_MODEL_H

#define DM_SPC_BEGIN 360
#define DM_SPC_LEN 421          /* 360-780 nm, 1 nm steps */

typedef struct
{
    double X, Y, Z;             /* Y in cd/m2 (or lx for an illuminance meter) */
    double x, y, u, v;          /* CIE 1931 xy, CIE 1976 u'v' */
    double Tcp, duv;            /* correlated colour temperature (K), distance from the Planckian locus */
    float spc[DM_SPC_LEN];      /* spectral radiance, per nm */
} dm_reading;

/* Reads the shown pattern into rgb (0 0 0 when the file is missing or unreadable). */
void dm_pattern(double rgb[3]);

/* Measures the pattern shown now. */
void dm_measure(dm_reading *r);

#endif
