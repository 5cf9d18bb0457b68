/*
 * Stand-in for a LAN printer, for the LAN Setting Tool's search: listens on UDP IP:PORT (a
 * 127.0.0.x address; PORT 49100 by default) and answers each "FPSEARCH" with
 * "FPPRINTER <MAC>". Usage: fpprinter IP MAC [PORT]. Runs until it is stopped.
 */
#include <arpa/inet.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>

int main(int argc, char **argv)
{
    if (argc < 3) {
        fprintf(stderr, "usage: %s IP MAC [PORT]\n", argv[0]);
        return 2;
    }
    struct sockaddr_in me = { .sin_family = AF_INET, .sin_port = htons(argc > 3 ? atoi(argv[3]) : 49100) };
    int s = socket(AF_INET, SOCK_DGRAM, 0);
    if (s < 0 || inet_pton(AF_INET, argv[1], &me.sin_addr) != 1 || bind(s, (struct sockaddr *)&me, sizeof me) < 0) {
        perror("fpprinter");
        return 1;
    }
    char answer[64];
    int len = snprintf(answer, sizeof answer, "FPPRINTER %s", argv[2]);
    for (;;) {
        char question[64];
        struct sockaddr_in from;
        socklen_t flen = sizeof from;
        ssize_t n = recvfrom(s, question, sizeof question, 0, (struct sockaddr *)&from, &flen);
        if (n == 8 && memcmp(question, "FPSEARCH", 8) == 0)
            sendto(s, answer, len, 0, (struct sockaddr *)&from, flen);
    }
}
