/*
 * Stand-in for the port monitor's printer search library (the file that PortMonitorFile[0] of
 * the LAN Setting Tool's UIData.xml names). PrinterSearch asks each address of the setting
 * FP_PRINTER_ADDRESSES (space separated; the start command and the tests point it at 127.0.0.x
 * only) over UDP, port FP_PRINTER_PORT (49100 by default), and writes one line "IP MAC" into
 * buffer for each printer that answers within a second. Returns the number of printers.
 * Question: "FPSEARCH"; answer: "FPPRINTER <MAC>" (see printer.c).
 */
#include <arpa/inet.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

static long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000L + t.tv_nsec / 1000000L;
}

int PrinterSearch(char *buffer, int size)
{
    const char *list = getenv("FP_PRINTER_ADDRESSES");
    const char *port = getenv("FP_PRINTER_PORT");
    int count = 0, used = 0;
    if (size <= 0)
        return 0;
    buffer[0] = '\0';
    if (!list)
        return 0;
    int s = socket(AF_INET, SOCK_DGRAM, 0);
    if (s < 0)
        return 0;

    char addresses[1024];
    snprintf(addresses, sizeof addresses, "%s", list);
    for (char *ip = strtok(addresses, " "); ip; ip = strtok(NULL, " ")) {
        struct sockaddr_in to = { .sin_family = AF_INET, .sin_port = htons(port ? atoi(port) : 49100) };
        if (inet_pton(AF_INET, ip, &to.sin_addr) == 1)
            sendto(s, "FPSEARCH", 8, 0, (struct sockaddr *)&to, sizeof to);
    }

    long end = now_ms() + 1000;
    for (long left; (left = end - now_ms()) > 0;) {
        struct pollfd p = { .fd = s, .events = POLLIN };
        if (poll(&p, 1, (int)left) <= 0)
            break;
        char reply[128];
        struct sockaddr_in from;
        socklen_t len = sizeof from;
        ssize_t n = recvfrom(s, reply, sizeof reply - 1, 0, (struct sockaddr *)&from, &len);
        if (n <= 10 || strncmp(reply, "FPPRINTER ", 10) != 0)
            continue;
        reply[n] = '\0';
        char ip[INET_ADDRSTRLEN];
        inet_ntop(AF_INET, &from.sin_addr, ip, sizeof ip);
        int w = snprintf(buffer + used, size - used, "%s %s\n", ip, reply + 10);
        if (w < 0 || w >= size - used)
            break;
        used += w;
        count++;
    }
    close(s);
    return count;
}
