/*
 * Stand-in for MECG.wtq, the native library of the MECG device (its waveform loaders and its
 * link to the device), which can't be had here. It holds the entry points that the program
 * calls and does their work on the files given; no device is ever connected to it.
 *
 * Files read:
 * - PhysioNet (WFDB) records: a header (*.hea) and the signal files beside it, formats 16
 *   (little-endian 16 bits) and 212 (two 12-bit samples in three bytes), signals of one file
 *   interleaved; a sample is (value - baseline) / gain mV.
 * - *.txt (MivoZa, AHA and CSE): line 1 the sampling frequency in Hz, line 2 the lead labels,
 *   then a row per sample with a value in mV per label, separated by spaces, tabs or commas.
 * - AHA *.ecg: 2 interleaved channels, Lead I and Lead II, at 250 Hz, little-endian 16-bit,
 *   1 uV a unit.
 * - CSE *.dcd: 12 interleaved channels I, II, III, aVR, aVL, aVF, V1 to V6 at 500 Hz, in the
 *   same sample format; III, aVR, aVL and aVF are derived leads and are not output.
 * Labels map to the output leads I, II (also "MLII"), V1 to V6; any other label to None.
 *
 * Built with: gcc -shared -fPIC -o MECG.wtq MECG_wtq.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_SIGNALS 16
#define OUTPUT_LEADS 8
#define LEAD_NONE 8

/* The managed ECG_SIGNAL and ECG_HEADER of MECG_WS_DLL.cs, byte for byte. */
#pragma pack(push, 1)
typedef struct {
    char Description[16];
    int MappingLead;
} ECG_SIGNAL;

typedef struct {
    char RecordName[32];
    int NumberOfSignals;
    int SamplingFrequency;
    int NumberOfSamplesPerSignal;
    ECG_SIGNAL Signal[MAX_SIGNALS];
} ECG_HEADER;
#pragma pack(pop)

/* What a PhysioNet header block holds after the managed layout: where each signal lies. */
typedef struct {
    char file[1024];
    int format;
    long offset;
    double gain;
    int baseline;
    int mapping;    /* the output lead that the next MECGLoadMITDatabase uses */
} SIGNAL_INFO;

typedef struct {
    ECG_HEADER header;
    SIGNAL_INFO info[MAX_SIGNALS];
} HEADER_BLOCK;

typedef void (*OutputSignalCallback)(double time, double *data, int end);

/* The loaded waveform: one signal in mV per output lead, NULL where none is mapped. */
static double *waveform[OUTPUT_LEADS];
static long waveformSamples;
static double waveformFrequency;
static int waveformLoaded;
static int noiseEnabled;

static const char *leadNames[OUTPUT_LEADS] = { "I", "II", "V1", "V2", "V3", "V4", "V5", "V6" };

static int LeadOf(const char *label)
{
    int i;
    if (strcmp(label, "MLII") == 0)
        return 1;
    for (i = 0; i < OUTPUT_LEADS; i++)
        if (strcmp(label, leadNames[i]) == 0)
            return i;
    return LEAD_NONE;
}

static void DropWaveform(void)
{
    int i;
    for (i = 0; i < OUTPUT_LEADS; i++) {
        free(waveform[i]);
        waveform[i] = NULL;
    }
    waveformSamples = 0;
    waveformLoaded = 0;
}

/* Keeps samples as the output lead's signal; a signal mapped to None is dropped. */
static void KeepSignal(int lead, double *samples)
{
    if (lead < 0 || lead >= OUTPUT_LEADS) {
        free(samples);
        return;
    }
    free(waveform[lead]);
    waveform[lead] = samples;
}

static void SetSignal(ECG_SIGNAL *signal, const char *label)
{
    strncpy(signal->Description, label, sizeof(signal->Description));
    signal->MappingLead = LeadOf(label);
}

/* The length of the folder part of path, up to and with its last '/' or '\'. */
static size_t FolderLength(const char *path)
{
    const char *slash = strrchr(path, '/');
    const char *backslash = strrchr(path, '\\');
    if (backslash > slash)
        slash = backslash;
    return slash ? (size_t)(slash - path + 1) : 0;
}

/* The file name without folder and extension. */
static void SetRecordName(ECG_HEADER *header, const char *path)
{
    const char *name = path + FolderLength(path);
    const char *dot = strrchr(name, '.');
    size_t length = dot ? (size_t)(dot - name) : strlen(name);
    if (length > sizeof(header->RecordName) - 1)
        length = sizeof(header->RecordName) - 1;
    memcpy(header->RecordName, name, length);
}

static int HasExtension(const char *path, const char *extension)
{
    size_t length = strlen(path), extLength = strlen(extension);
    return length >= extLength && strcasecmp(path + length - extLength, extension) == 0;
}

/* Reads the whole file from offset on; NULL when it can't be read. */
static unsigned char *ReadFile(const char *path, long offset, long *size)
{
    FILE *f = fopen(path, "rb");
    unsigned char *data;
    long length;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    length = ftell(f) - offset;
    if (length < 0 || fseek(f, offset, SEEK_SET) != 0) {
        fclose(f);
        return NULL;
    }
    data = malloc(length + 1);
    *size = (long)fread(data, 1, length, f);
    fclose(f);
    return data;
}

static int Sample16(const unsigned char *data, long n)
{
    return (short)(data[2 * n] | (data[2 * n + 1] << 8));
}

static int Sample212(const unsigned char *data, long n)
{
    const unsigned char *pair = data + (n / 2) * 3;
    int value = (n % 2 == 0) ? pair[0] | ((pair[1] & 0x0F) << 8) : pair[2] | ((pair[1] & 0xF0) << 4);
    return (value & 0x800) ? value - 0x1000 : value;
}

/* Reads signal number index of the channels interleaved in its file, in mV. */
static double *ReadMITSignal(const SIGNAL_INFO *info, int index, int channels, long maxSamples, long *samples)
{
    long size, total, n;
    double *signal;
    unsigned char *data = ReadFile(info->file, info->offset, &size);
    if (!data)
        return NULL;
    total = info->format == 16 ? size / 2 : size * 2 / 3;
    *samples = total / channels;
    if (maxSamples > 0 && *samples > maxSamples)
        *samples = maxSamples;
    signal = malloc((*samples + 1) * sizeof(double));
    for (n = 0; n < *samples; n++) {
        long k = n * channels + index;
        int value = info->format == 16 ? Sample16(data, k) : Sample212(data, k);
        signal[n] = (value - info->baseline) / info->gain;
    }
    free(data);
    return signal;
}

/* Parses a signal line: file, format, gain(baseline)/units, ADC resolution, ADC zero, initial
 * value, checksum, block size, description. Returns 0 for a format other than 16 or 212. */
static int ParseSignalLine(char *line, const char *path, ECG_SIGNAL *signal, SIGNAL_INFO *info)
{
    char file[512], format[32], gain[64] = "", *end;
    int resolution = 0, zero = 0, initial = 0, checksum = 0, blockSize = 0, consumed = 0;
    size_t folder = FolderLength(path);
    char *description = "";
    if (sscanf(line, "%511s %31s %63s %d %d %d %d %d %n", file, format, gain, &resolution, &zero,
               &initial, &checksum, &blockSize, &consumed) < 2)
        return 0;
    if (consumed > 0) {
        description = line + consumed;
        description[strcspn(description, "\r\n")] = 0;
    }
    info->format = (int)strtol(format, &end, 10);
    if ((info->format != 16 && info->format != 212) || (*end != 0 && *end != '+'))
        return 0;
    info->offset = *end == '+' ? strtol(end + 1, NULL, 10) : 0;
    if (folder + strlen(file) >= sizeof(info->file))
        return 0;
    memcpy(info->file, path, folder);
    strcpy(info->file + folder, file);
    info->gain = strtod(gain, &end);
    info->baseline = *end == '(' ? (int)strtol(end + 1, NULL, 10) : zero;
    if (info->gain == 0)
        info->gain = 200;
    SetSignal(signal, description);
    info->mapping = signal->MappingLead;
    return 1;
}

HEADER_BLOCK *MECGLoadMITHeader(const char *path)
{
    char line[2048], name[256], frequency[64];
    int signals = -1, read = 0, samples = 0;
    HEADER_BLOCK *block;
    FILE *f;
    DropWaveform();
    f = fopen(path, "r");
    if (!f)
        return NULL;
    block = calloc(1, sizeof(HEADER_BLOCK));
    while (fgets(line, sizeof(line), f)) {
        char *p = line + strspn(line, " \t");
        if (*p == '#' || *p == '\r' || *p == '\n' || *p == 0)
            continue;
        if (signals < 0) {
            /* The record line: name, number of signals, sampling frequency, number of samples. */
            strcpy(frequency, "250");
            if (sscanf(p, "%255s %d %63s %d", name, &signals, frequency, &samples) < 2 ||
                signals < 1 || signals > MAX_SIGNALS || strchr(name, '/'))
                break;
            strncpy(block->header.RecordName, name, sizeof(block->header.RecordName) - 1);
            block->header.NumberOfSignals = signals;
            block->header.SamplingFrequency = (int)strtod(frequency, NULL);
            block->header.NumberOfSamplesPerSignal = samples;
        }
        else if (read < signals) {
            if (!ParseSignalLine(p, path, &block->header.Signal[read], &block->info[read]))
                break;
            read++;
        }
    }
    fclose(f);
    if (signals < 1 || read != signals || block->header.SamplingFrequency <= 0) {
        free(block);
        return NULL;
    }
    return block;
}

void MECGUpdateECGHeaderMappingLead(HEADER_BLOCK *block)
{
    int i;
    for (i = 0; i < block->header.NumberOfSignals; i++)
        block->info[i].mapping = block->header.Signal[i].MappingLead;
}

unsigned char MECGLoadMITDatabase(HEADER_BLOCK *block)
{
    int i, j;
    long length = block->header.NumberOfSamplesPerSignal;
    DropWaveform();
    for (i = 0; i < block->header.NumberOfSignals; i++) {
        int index = 0, channels = 0;
        long samples;
        double *signal;
        if (block->info[i].mapping < 0 || block->info[i].mapping >= OUTPUT_LEADS)
            continue;
        for (j = 0; j < block->header.NumberOfSignals; j++) {
            if (strcmp(block->info[j].file, block->info[i].file) == 0) {
                if (j < i)
                    index++;
                channels++;
            }
        }
        signal = ReadMITSignal(&block->info[i], index, channels, block->header.NumberOfSamplesPerSignal, &samples);
        if (!signal) {
            DropWaveform();
            return 0;
        }
        KeepSignal(block->info[i].mapping, signal);
        if (samples < length || length == 0)
            length = samples;
    }
    waveformSamples = length;
    waveformFrequency = block->header.SamplingFrequency;
    waveformLoaded = 1;
    return 1;
}

/* A *.txt file: frequency, labels, then a row of values in mV per sample. */
static HEADER_BLOCK *LoadText(const char *path)
{
    const char *separators = " \t,\r\n";
    char line[8192], *token, *end;
    double frequency, *columns[MAX_SIGNALS];
    long samples = 0, capacity = 0;
    int signals = 0, i;
    HEADER_BLOCK *block;
    FILE *f = fopen(path, "r");
    memset(columns, 0, sizeof(columns));
    if (!f)
        return NULL;
    if (!fgets(line, sizeof(line), f) || (frequency = strtod(line, NULL)) <= 0 || !fgets(line, sizeof(line), f)) {
        fclose(f);
        return NULL;
    }
    block = calloc(1, sizeof(HEADER_BLOCK));
    for (token = strtok(line, separators); token; token = strtok(NULL, separators)) {
        if (signals == MAX_SIGNALS)
            goto fail;
        SetSignal(&block->header.Signal[signals++], token);
    }
    if (signals == 0)
        goto fail;
    while (fgets(line, sizeof(line), f)) {
        int values = 0;
        if (strspn(line, separators) == strlen(line))
            continue;
        if (samples == capacity) {
            capacity = capacity ? capacity * 2 : 1024;
            for (i = 0; i < signals; i++)
                columns[i] = realloc(columns[i], capacity * sizeof(double));
        }
        for (token = strtok(line, separators); token; token = strtok(NULL, separators)) {
            if (values == signals)
                goto fail;
            columns[values++][samples] = strtod(token, &end);
            if (*end != 0)
                goto fail;
        }
        if (values != signals)
            goto fail;
        samples++;
    }
    fclose(f);
    f = NULL;
    if (samples == 0)
        goto fail;
    SetRecordName(&block->header, path);
    block->header.NumberOfSignals = signals;
    block->header.SamplingFrequency = (int)frequency;
    block->header.NumberOfSamplesPerSignal = (int)samples;
    for (i = 0; i < signals; i++)
        KeepSignal(block->header.Signal[i].MappingLead, columns[i]);
    waveformSamples = samples;
    waveformFrequency = frequency;
    waveformLoaded = 1;
    return block;
fail:
    if (f)
        fclose(f);
    for (i = 0; i < signals; i++)
        free(columns[i]);
    free(block);
    return NULL;
}

/* Interleaved little-endian 16-bit channels, 1 uV a unit. */
static HEADER_BLOCK *LoadBinary(const char *path, int signals, int frequency, const char **labels)
{
    long size, samples, n;
    int i;
    HEADER_BLOCK *block;
    unsigned char *data = ReadFile(path, 0, &size);
    if (!data)
        return NULL;
    samples = size / (2 * signals);
    if (samples == 0) {
        free(data);
        return NULL;
    }
    block = calloc(1, sizeof(HEADER_BLOCK));
    SetRecordName(&block->header, path);
    block->header.NumberOfSignals = signals;
    block->header.SamplingFrequency = frequency;
    block->header.NumberOfSamplesPerSignal = (int)samples;
    for (i = 0; i < signals; i++) {
        double *signal = malloc(samples * sizeof(double));
        for (n = 0; n < samples; n++)
            signal[n] = Sample16(data, n * signals + i) / 1000.0;
        SetSignal(&block->header.Signal[i], labels[i]);
        KeepSignal(block->header.Signal[i].MappingLead, signal);
    }
    free(data);
    waveformSamples = samples;
    waveformFrequency = frequency;
    waveformLoaded = 1;
    return block;
}

HEADER_BLOCK *MECGLoadDatabaseAHA(const char *path)
{
    static const char *labels[] = { "I", "II" };
    DropWaveform();
    return HasExtension(path, ".txt") ? LoadText(path) : LoadBinary(path, 2, 250, labels);
}

HEADER_BLOCK *MECGLoadDatabaseCSE(const char *path)
{
    static const char *labels[] = { "I", "II", "III", "aVR", "aVL", "aVF", "V1", "V2", "V3", "V4", "V5", "V6" };
    DropWaveform();
    return HasExtension(path, ".txt") ? LoadText(path) : LoadBinary(path, 12, 500, labels);
}

HEADER_BLOCK *MECGLoadDatabaseMivoZa(const char *path)
{
    DropWaveform();
    return LoadText(path);
}

void MECGFreeECGHeader(HEADER_BLOCK *block)
{
    free(block);
}

/* The 12 values of sample n, in the order I, II, III, aVR, aVL, aVF, V1 to V6. */
static void GetFrame(long n, double *frame)
{
    int i;
    double lead[OUTPUT_LEADS];
    for (i = 0; i < OUTPUT_LEADS; i++)
        lead[i] = waveform[i] ? waveform[i][n] : 0;
    frame[0] = lead[0];
    frame[1] = lead[1];
    frame[2] = lead[1] - lead[0];
    frame[3] = -(lead[0] + lead[1]) / 2;
    frame[4] = lead[0] - lead[1] / 2;
    frame[5] = lead[1] - lead[0] / 2;
    for (i = 2; i < OUTPUT_LEADS; i++)
        frame[i + 4] = lead[i];
}

unsigned char MECGGetWaveformSignal(int start, int duration, OutputSignalCallback cb)
{
    double frame[12] = { 0 };
    long n, first, last;
    if (!waveformLoaded)
        return 0;
    first = (long)(start * waveformFrequency);
    last = (long)(((double)start + duration) * waveformFrequency);
    if (last > waveformSamples)
        last = waveformSamples;
    for (n = first; n < last; n++) {
        GetFrame(n, frame);
        cb(n / waveformFrequency, frame, 0);
    }
    cb(n / waveformFrequency, frame, 1);
    return 1;
}

unsigned char MECGEnableNoise(int enable)
{
    noiseEnabled = enable;
    return waveformLoaded;
}

/* No MECG device is connected to the stand-in: there is no model information to read. */
unsigned char MECGGetDeviceInformation(void *modelInfo)
{
    (void)modelInfo;
    return 0;
}
