-- Sample PowerChart pictures for the pelnomexdata example.
DELETE FROM picture2;
INSERT INTO picture2 (PIC_DATE, PIC_PATID, PIC_DESCRIPTION, PIC_FILE) VALUES
    ('2026-11-02', '1001', 'Panoramic x-ray', '/var/tmp/powerchart/1001/pano.jpg'),
    ('2026-11-02', '1001', 'Bitewing left', '/var/tmp/powerchart/1001/bw-left.jpg'),
    ('2026-11-20', '1002', 'Intraoral photo 14', '/var/tmp/powerchart/1002/io-14.jpg');
